using System;

/// <summary>
/// What a run power-up costs when none is owned, keyed by the PlayerData.ItemType name ("Magnet").
/// </summary>
public class BuySkillData : IData {
	static BuySkillData instance;
	BuySkillData()
	{
		InitData("Data/BuySkillData");
	}

	public static BuySkillData Instance{
		get{
			if(instance == null)
				instance = new BuySkillData ();
			return instance;
		}
	}

	public string GetCost(string id)
	{
		return base.GetProperty ("Cost", id);
	}

	/// <summary>
	/// The currency paid, a PlayerData.ItemType name: Coin or Jewel.
	/// </summary>
	public PlayerData.ItemType GetBuyType(string id)
	{
		return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), base.GetProperty ("BuyType", id));
	}
}
