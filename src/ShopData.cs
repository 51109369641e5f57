/// <summary>
/// Singleton over the "Data/ShopData" table, read by integer id. GetCost caps the price at 20 when
/// PlatformSetting reports PlatformItemType.DianXin: a stored cost of 30 returns 20 while 15 stays
/// 15, and other platforms get the stored value. Buy and gift types and counts come back as raw
/// strings, while Cost and PayId are parsed with int.Parse.
/// </summary>
public class ShopData : IData {
	static ShopData instance;
	
	ShopData()
	{
		InitData("Data/ShopData");
	}
	
	public static ShopData Instance{
		get{
			if(instance == null)
				instance = new ShopData ();
			return instance;
		}
	}

	public string GetName(int Id)
	{
		return base.GetProperty("Name",Id);
	}

	public string GetIconSpriteName(int Id)
	{
		return base.GetProperty ("IconName", Id);
	}

	public int GetCost(int Id)
	{
		if(PlatformSetting.Instance.PlatformType == PlatformItemType.DianXin
		   && int.Parse(base.GetProperty("Cost", Id)) > 20)
		{
			return 20;
		}

		return int.Parse(base.GetProperty("Cost", Id));
	}

	public string GetBuyType(int Id)
	{
		return base.GetProperty ("BuyType", Id);
	}

	public string GetBuyCount(int Id)
	{
		return base.GetProperty ("BuyCount", Id);
	}

	public string GetGiftType(int Id)
	{
		return base.GetProperty ("GiftType", Id);
	}

	public string GetGiftCount(int Id)
	{
		return base.GetProperty ("GiftCount", Id);
	}

	public int GetPayId(int Id)
	{
		return int.Parse(base.GetProperty ("PayId", Id));
	}

	public string GetBuyIconName(int Id)
	{
		return base.GetProperty ("BuyIconName", Id);
	}

	public string GetGiftIconName(int Id)
	{
		return base.GetProperty ("GiftIconName", Id);
	}

	public string GetDescText(int Id)
	{
		return base.GetProperty ("DescText", Id);
	}
}
