using System;

/// <summary>
/// The two gifts granted with a one-key full-level upgrade, rows 1 and 2. ItemType holds a
/// PlayerData.ItemType name.
/// </summary>
public class FullLevelGiftData : IData {
	static FullLevelGiftData instance;
	FullLevelGiftData()
	{
		InitData("Data/FullLevelGiftData");
	}

	public static FullLevelGiftData Instance{
		get{
			if(instance == null)
				instance = new FullLevelGiftData ();
			return instance;
		}
	}

	public string GetGiftIcon(int id)
	{
		return base.GetProperty ("GiftIcon", id);
	}

	public string GetGiftDesc(int id)
	{
		return base.GetProperty ("GiftDesc", id);
	}

	public int GetGiftCount(int id)
	{
		return int.Parse(base.GetProperty ("GiftCount", id));
	}

	public PlayerData.ItemType GetItemType(int id)
	{
		return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), base.GetProperty ("ItemType", id));
	}
}
