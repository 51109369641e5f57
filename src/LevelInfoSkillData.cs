using System;

/// <summary>
/// The three boosts offered before a level, rows 1 to 3. Type and CostType hold PlayerData.ItemType
/// names: the item a boost uses, and what it costs when none is owned.
/// </summary>
public class LevelInfoSkillData : IData {
	static LevelInfoSkillData instance;
	LevelInfoSkillData()
	{
		InitData("Data/LevelInfoSkillData");
	}

	public static LevelInfoSkillData Instance{
		get{
			if(instance == null)
				instance = new LevelInfoSkillData ();
			return instance;
		}
	}

	public string GetName(int id)
	{
		return base.GetProperty ("Name", id);
	}

	public PlayerData.ItemType GetType(int id)
	{
		return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), base.GetProperty ("Type", id));
	}

	public string GetSkillIconName(int id)
	{
		return base.GetProperty ("SkillIconName", id);
	}

	public PlayerData.ItemType GetCostType(int id)
	{
		return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), base.GetProperty ("CostType", id));
	}

	public string GetCostIconName(int id)
	{
		return base.GetProperty ("CostIconName", id);
	}

	public int GetCostCount(int id)
	{
		return int.Parse(base.GetProperty ("CostCount", id));
	}
}
