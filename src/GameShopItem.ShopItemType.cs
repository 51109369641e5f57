// GameShopItem names its buy and gift kinds GameShopItem.ShopItemType, and ShopItem, ShopSureBox and
// GameShopSureBox name them ShopItemType: one enum serves both, and this alias, which holds for the
// whole compilation, gives it its global name.
global using ShopItemType = GameShopItem.ShopItemType;

public partial class GameShopItem
{
	/// <summary>
	/// What a shop item sells and what it adds as a gift, by name as in ShopData's BuyType and
	/// GiftType columns; Null is "no gift".
	/// </summary>
	public enum ShopItemType
	{
		Null,
		DoubleCoin,
		Coin,
		Jewel,
		StrengthGift
	}
}
