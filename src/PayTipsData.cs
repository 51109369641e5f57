/// <summary>
/// Each paid product's name, cost and texts, from the "Data/PayTipsData" table. The row id is the
/// pay id that the boxes hand to PayBuildPayManage.Pay.
/// </summary>
public class PayTipsData : IData {
	static PayTipsData instance;

	PayTipsData()
	{
		InitData("Data/PayTipsData");
	}

	public static PayTipsData Instance{
		get{
			if(instance == null)
				instance = new PayTipsData ();
			return instance;
		}
	}

	public string GetName(int id)
	{
		return base.GetProperty ("Name", id);
	}

	/// <summary>
	/// The price in yuan as written in the table, e.g. "6".
	/// </summary>
	public string GetCost(PayItemType payItemType)
	{
		return base.GetProperty ("Cost", (int)payItemType);
	}

	public string GetTipText(int id)
	{
		return base.GetProperty ("TipText", id);
	}

	public string GetBuyText(int id)
	{
		return base.GetProperty ("BuyText", id);
	}
}

/// <summary>
/// Paid products named by the code. Each value is the product's pay id and its PayTipsData row;
/// the shop's own packs (rows 7, 8, 9, 16, 17) are reached only through ShopData's PayId column.
/// </summary>
public enum PayItemType
{
	NewPlayerGift = 1,
	CoinGift = 2,
	PlayerGift = 3,
	DoubleCoin = 4,
	JewelGift = 5,
	StrengthGift = 6,
	OneKeyFullLevel = 10,
	OneKeyWakeUp = 11,
	ProtectShield = 12,
	Reborn = 13,
	HappyPlayGift = 14,
	RunHelper = 15
}
