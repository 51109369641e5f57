/// <summary>
/// The kind of a space item in the item-group editor (SpaceItemData's ItemType column): one per
/// space item class.
/// </summary>
public enum EditItemType
{
	Coin,
	NewAddCoin,
	NewAddScore,
	Leave
}
