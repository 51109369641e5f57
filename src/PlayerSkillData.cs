/// <summary>
/// Lazily created singleton that loads the "Data/PlayerSkillData" table through InitData on first
/// Instance access and reads skill fields by string id. Text fields come back as stored; MaxLevel,
/// UseTime and CostNum go through int.Parse and CostType through Enum.Parse into
/// PlayerData.ItemType, so a value that does not parse throws instead of defaulting.
/// </summary>
public class PlayerSkillData : IData {
	static PlayerSkillData instance;
	PlayerSkillData()
	{
		InitData("Data/PlayerSkillData");
	}

	public static PlayerSkillData Instance{
		get{
			if(instance == null)
			{
				instance = new PlayerSkillData ();
			}
			return instance;
		}
	}

	public string GetName(string Id)
	{
		return base.GetProperty ("Name", Id);
	}

	public string GetIconName(string Id)
	{
		return base.GetProperty ("IconName", Id);
	}

	public string GetDesc(string Id)
	{
		return base.GetProperty ("Desc", Id);
	}

	public int GetMaxLevel(string Id)
	{
		return int.Parse(base.GetProperty ("MaxLevel", Id));
	}

	public int GetUseTime(string Id)
	{
		return int.Parse(base.GetProperty ("UseTime", Id));
	}

	public PlayerData.ItemType GetCostType(string Id)
	{
		return (PlayerData.ItemType)System.Enum.Parse(typeof(PlayerData.ItemType),base.GetProperty ("CostType", Id));
	}

	public string GetCostIconName(string Id)
	{
		return base.GetProperty ("CostIconName", Id);
	}

	public int GetCostNum(string Id)
	{
		return int.Parse(base.GetProperty ("CostNum", Id));
	}
}
