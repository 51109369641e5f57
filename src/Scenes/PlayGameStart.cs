using UnityEngine;

/// <summary>
/// The run scene's start: the calls nothing else makes, in the order the classes need them. The
/// panels first (they set PlayerUI.Instance and GameBackClickManage.Instance), then the player,
/// whose Init starts GameData and the run, then the road and its item groups, then the drop and
/// gift spawners. As a Start it runs after every object's Awake.
/// </summary>
public class PlayGameStart : MonoBehaviour
{
	void Start()
	{
		UIManager.Instance.Init();
		PlayerController.Instance.Init();
		CreateRoadManage.Instance.Init();
		CreateItemGroupManage.Instance.Init();
		ItemDropManager.Instance.Init();
		MagicGiftController.Instance.Init();

		bool fullSkill = PlayerData.Instance.GetFullSkillSkillState();
		bool crazyRun = PlayerData.Instance.GetCrazyRunSkillState();
		if (fullSkill || crazyRun)
		{
			ShowSkillTip.Instance.Show(fullSkill, crazyRun);
		}
	}
}
