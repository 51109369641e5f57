/// <summary>
/// The gift bags that GiftBox and GameGiftBox sell. The int value is the bag's GiftData row id;
/// Nothing (0) has no row.
/// </summary>
public enum GiftType
{
	Nothing,
	CoinGift,
	JewelGift,
	NewPlayerGift,
	StrengthGift,
	HappyPlayGift
}
