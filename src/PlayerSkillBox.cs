using UnityEngine;

/// <summary>
/// A character's skills: one CommonSkillItem row for each shared skill and the character's own
/// skill in PlayerOwnSkill. The rows are children of SkillList named after their SkillItemType.
/// </summary>
public class PlayerSkillBox : UIBoxBase
{
	public static PlayerSkillBox Instance;

	public Transform SkillList;
	public PlayerOwnSkill ownSkill;

	/// <summary>
	/// The shared skills, each with its own row.
	/// </summary>
	PlayerData.SkillItemType[] commonSkills = new PlayerData.SkillItemType[]
	{
		PlayerData.SkillItemType.Magnet,
		PlayerData.SkillItemType.Invincible,
		PlayerData.SkillItemType.GoldenBottle,
		PlayerData.SkillItemType.RedBottle
	};

	public override void Init()
	{
		Instance = this;
		ownSkill.Init();
	}

	/// <summary>
	/// Called before Show with the hero's state id (id * 100 + level).
	/// </summary>
	public void InitData(int modelId)
	{
		for (int i = 0; i < commonSkills.Length; i++)
		{
			SkillList.FindChild(commonSkills[i].ToString()).GetComponent<CommonSkillItem>().Init(modelId, commonSkills[i]);
		}
		ownSkill.InitData(modelId);
	}

	public override void Show()
	{
		ShowDialog(UIBoxType.PlayerSkillBox);
	}

	public override void Hide()
	{
		HideDialog(UIBoxType.PlayerSkillBox);
	}

	public override void Back()
	{
		CloseBtOnClick();
	}
}
