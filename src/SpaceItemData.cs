/// <summary>
/// Singleton over "Data/SpaceItemData", read by integer id; RefreshData calls InitData on the same
/// path again to reload the table in the existing instance. ItemType cells are parsed by name into
/// EditItemType, and an unknown name throws.
/// </summary>
public class SpaceItemData : IData {
	static SpaceItemData instance;
	SpaceItemData()
	{
		InitData("Data/SpaceItemData");
	}
	
	public static SpaceItemData Instance{
		get{
			if(instance == null)
				instance = new SpaceItemData ();
			return instance;
		}
	}

	public void RefreshData()
	{
		InitData ("Data/SpaceItemData");
	}

	public string GetEditName(int Id)
	{
		return base.GetProperty("EditName",Id);
	}

	public string GetPrefableName(int Id)
	{
		return base.GetProperty ("PrefableName", Id);
	}

	public EditItemType GetPrefableItemType(int Id)
	{
		return (EditItemType) System.Enum.Parse(typeof(EditItemType),
		                       base.GetProperty ("ItemType", Id));
	}
}
