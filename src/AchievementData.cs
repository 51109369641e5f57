using System;

/// <summary>
/// The "Data/AchievementData" table: one row per achievement, daily ones (CheckType Meiri) and
/// those of each total stage. Rows are keyed by 1-based int ids.
/// </summary>
public class AchievementData : IData {
	static AchievementData instance;
	AchievementData()
	{
		InitData("Data/AchievementData");
	}

	public static AchievementData Instance{
		get{
			if(instance == null)
				instance = new AchievementData ();
			return instance;
		}
	}

	public AchievementCheckType GetCheckType(int id)
	{
		return (AchievementCheckType)Enum.Parse(typeof(AchievementCheckType), base.GetProperty ("CheckType", id));
	}

	public AchievementType GetAchievementType(int id)
	{
		return (AchievementType)Enum.Parse(typeof(AchievementType), base.GetProperty ("Type", id));
	}

	public int GetTargetCount(int id)
	{
		return int.Parse(base.GetProperty ("TargetCount", id));
	}

	public PlayerData.ItemType GetRewardType(int id)
	{
		return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), base.GetProperty ("RewardType", id));
	}

	public int GetRewardCount(int id)
	{
		return int.Parse(base.GetProperty ("RewardCount", id));
	}

	public string GetDesc(int id)
	{
		return base.GetProperty ("Desc", id);
	}
}
