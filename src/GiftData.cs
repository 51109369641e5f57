/// <summary>
/// One row per gift, keyed by the GiftType value (1 CoinGift, 2 JewelGift, 3 NewPlayerGift,
/// 4 StrengthGift, 5 HappyPlayGift). Content lists "rewardId*count" pairs split on '|', so
/// "2*5000|3*20" is 5000 coins and 20 jewels; IconName holds one sprite per pair.
/// </summary>
public class GiftData : IData {
	static GiftData instance;
	GiftData()
	{
		InitData("Data/GiftData");
	}

	public static GiftData Instance{
		get{
			if(instance == null)
				instance = new GiftData ();
			return instance;
		}
	}

	public string GetName(int id)
	{
		return base.GetProperty ("Name", id);
	}

	public int[] GetRewardIdArr(int id)
	{
		return GetContentPart(id, 0);
	}

	public int[] GetRewardCountArr(int id)
	{
		return GetContentPart(id, 1);
	}

	public string[] GetIconNameArr(int id)
	{
		return ConvertTool.StringToAnyTypeArray<string> (base.GetProperty ("IconName", id), '|');
	}

	public int GetPayId(int id)
	{
		return int.Parse(base.GetProperty ("PayId", id));
	}

	int[] GetContentPart(int id, int index)
	{
		string[] items = ConvertTool.StringToAnyTypeArray<string> (base.GetProperty ("Content", id), '|');
		int[] values = new int[items.Length];
		for(int i=0;i<items.Length;i++)
		{
			values[i] = int.Parse(items[i].Split('*')[index]);
		}
		return values;
	}
}
