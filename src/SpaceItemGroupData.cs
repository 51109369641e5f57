/// <summary>
/// Singleton over "Data/SpaceItemGroupData", read by integer id and reloadable in place through
/// Refresh. Length is parsed as float and DifficultyTypeCount as int, while Content is returned
/// unparsed.
/// </summary>
public class SpaceItemGroupData : IData {
	static SpaceItemGroupData instance;
	SpaceItemGroupData()
	{
		InitData("Data/SpaceItemGroupData");
	}
	
	public static SpaceItemGroupData Instance{
		get{
			if(instance == null)
				instance = new SpaceItemGroupData ();
			return instance;
		}
	}

	public void Refresh()
	{
		InitData("Data/SpaceItemGroupData");
	}

	public float GetItemGroupLength(int Id)
	{
		return float.Parse(base.GetProperty ("Length", Id));
	}

	public string GetItemGroupContent(int Id)
	{
		return base.GetProperty ("Content", Id);
	}

	public int GetDifficultyTypeCount(int Id)
	{
		return int.Parse(base.GetProperty ("DifficultyTypeCount", Id));
	}
}
