/*
 * Singleton over the "Data/RewardData" table read by integer id, with a reverse lookup from item
 * type to row.
 */
using System;

public class RewardData : IData {
	static RewardData instance;
	RewardData()
	{
		InitData("Data/RewardData");
	}

	public static RewardData Instance{
		get{
			if(instance == null)
				instance = new RewardData ();
			return instance;
		}
	}

	public string GetName(int id)
	{
		return base.GetProperty ("Name", id);
	}

	public PlayerData.ItemType GetItemType(int id)
	{
		return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), base.GetProperty ("ItemType", id));
	}

	public string GetIconName(int id)
	{
		return base.GetProperty ("IconName", id);
	}

	public int GetIdByItemType(PlayerData.ItemType itemType)
	{
		// Scans ids 1 through GetDataRow() in order, so the lowest matching id wins.
		for(int i=1;i<=base.GetDataRow();i++)
		{
			if(GetItemType(i) == itemType){
				return i;
			}
		}
		// Reached when no row matches; GetIconNameByItemType then looks up id 0.
		return 0;
	}

	public string GetIconNameByItemType(PlayerData.ItemType itemType)
	{
		return GetIconName (GetIdByItemType (itemType));
	}
}
