/*
 * Opens the end-of-run score dialog, shows the WuJin panel or the other score panel by game mode,
 * and passes the run's totals to the achievement checker. Init must run first so that Instance is
 * set. Back leaves for the UI scene through the loading page.
 */
using UnityEngine;

public class ScoreBox : MonoBehaviour
{
	[HideInInspector]
	public static ScoreBox Instance;

	public ScoreXunBaoBox xunBaoBox;
	public ScoreWuJinBox wuJinBox;

	//初始化
	public void Init()
	{
		Instance = this;
	}
	
	
	public void Show()
	{
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GameScoreBox, 0f);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.Dialog);

		// Only the panel for the current mode is activated and initialised. The other one is
		// hidden.
		if (PlayerData.Instance.GetGameMode ().CompareTo ("WuJin") == 0) {
			xunBaoBox.gameObject.SetActive(false);
			wuJinBox.gameObject.SetActive(true);
			wuJinBox.Init();
		} else {
			xunBaoBox.gameObject.SetActive(true);
			wuJinBox.gameObject.SetActive(false);
			xunBaoBox.Init();
		}

		// Float totals are truncated to int for the checks, so 1234.9 counts as 1234. The same run
		// value goes to both the single-run and the total achievements.
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_SingleboardScore, (int)GameData.Instance.ScoreCount);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_SingleboardDistabce, (int)GameData.Instance.RunDistance);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_TotalDistance, (int)GameData.Instance.RunDistance);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_TotalScore, (int)GameData.Instance.ScoreCount);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_TotalGetCoin, (int)GameData.Instance.CollectCoin);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_SingleboardGetCoin, (int)GameData.Instance.CollectCoin);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_TotalUsePropCount, GameData.Instance.UsePropsCounts);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_TotalPushChomper, GameData.Instance.PusuChomperCount);
		AchievementCheckManage.Instance.Check (AchievementType.Meiri_TotalFlyoverthewalls, GameData.Instance.FlyoverthewallsCounts);
		AchievementCheckManage.Instance.Check (AchievementType.Total_GetCoin, (int)GameData.Instance.CollectCoin);
		AchievementCheckManage.Instance.Check (AchievementType.Total_ScoreChallenge, (int)GameData.Instance.ScoreCount);
		AchievementCheckManage.Instance.Check (AchievementType.Total_RunDistabce, (int)GameData.Instance.RunDistance);
		AchievementCheckManage.Instance.Check (AchievementType.Total_PushChomper, GameData.Instance.PusuChomperCount);
		// The level-challenge count is checked only outside WuJing mode.
		if (!GameData.Instance.IsWuJingMode) {
			AchievementCheckManage.Instance.Check (AchievementType.Total_LevelChallenge, MissionState.Instance.MissionAlreadyGet);
		}

		GameBackClickManage.Instance.CurType = GameDialogType.GameScoreBox;
		GameBackClickManage.Instance.PreType = GameDialogType.Game;
	}

	// 返回
	public void Back ()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		LoadingPage.Instance.LoadScene("UIScene");
	}

}
