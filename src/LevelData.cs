using System.Globalization;

/// <summary>
/// One row per level, keyed by the 1-based level number; the row count is the number of levels.
/// </summary>
public class LevelData : IData {
	static LevelData instance;
	LevelData()
	{
		InitData("Data/LevelData");
	}

	public static LevelData Instance{
		get{
			if(instance == null)
				instance = new LevelData ();
			return instance;
		}
	}

	public int GetUseStrength(int level)
	{
		return int.Parse(base.GetProperty ("UseStrength", level));
	}

	public float GetLevelStartRunSpeed(int level)
	{
		return float.Parse(base.GetProperty ("StartRunSpeed", level), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// RewardData ids of the fruits a level can drop, "9|10" gives [9, 10].
	/// </summary>
	public int[] GetLevelDrop(int level)
	{
		return ConvertTool.StringToAnyTypeArray<int> (base.GetProperty ("LevelDrop", level), '|');
	}

	/// <summary>
	/// One entry per drop, split on '|'. Each entry is colon-separated: "Coin:1" always drops a coin,
	/// "Random:1:40" drops one of the level's fruits with a 40 percent chance.
	/// </summary>
	public string[] GetLevelDropType(int level)
	{
		return ConvertTool.StringToAnyTypeArray<string> (base.GetProperty ("LevelDropType", level), '|');
	}

	/// <summary>
	/// "icon:before|after:title": the goal's sprite, the description around the third target count,
	/// and the short goal text shown during the run.
	/// </summary>
	public string GetLevelTargetStr(int level)
	{
		return base.GetProperty ("LevelTarget", level);
	}

	/// <summary>
	/// The three star thresholds, "50|100|150". Time-limit goals (mission 11) count down, so their
	/// thresholds run from high to low.
	/// </summary>
	public int[] GetLevelTargetCountArr(int level)
	{
		return ConvertTool.StringToAnyTypeArray<int> (base.GetProperty ("LevelTargetCount", level), '|');
	}

	/// <summary>
	/// The goal's kind: 1 CollectCoin, 2 CollectXin, 3 CollectPowerBottle, 4 RollBlackboard,
	/// 5 DodgeSandbag, 6 DodgeClown, 7 PusuChomper, 8 DodgeQuanTou, 9 KickZhiXiang,
	/// 10 CollectJiangBei, 11 ColliderCount (the time-limit goal: stars start earned and are lost as
	/// the count passes each threshold), 12 CollectQianGuan, 13 CollectBaoBao, 14 CollectCaiXing.
	/// </summary>
	public int GetMissionId(int level)
	{
		return int.Parse(base.GetProperty ("MissionId", level));
	}

	/// <summary>
	/// The GameHelpBox id offered when a red bottle is picked up on this level; 0 for none.
	/// </summary>
	public int GetLevelGift(int level)
	{
		return int.Parse(base.GetProperty ("LevelGift", level));
	}
}
