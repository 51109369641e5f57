using System.Globalization;

/// <summary>
/// The run's item groups, one row per group keyed by Id. Row 0 is the opening road, which holds no
/// items; the others are laid end to end by CreateItemGroupManage. Each row gives the group's road
/// type and version (Vsn 1 to 3, the material set of its pieces), its main lanes ("Left|Middle|Right")
/// and side lanes (SecondaryType), its length (a whole number of road pieces, RoadConst.RoadEachLength
/// each) and its content: entries "Name[pos]x*y*z@[rotation]x*y*z" separated by '|', each Name an
/// item-pool prefab.
/// </summary>
public class ItemGroupData : IData {
	static ItemGroupData instance;
	ItemGroupData()
	{
		InitData("Data/ItemGroupData");
	}

	public static ItemGroupData Instance{
		get{
			if(instance == null)
				instance = new ItemGroupData ();
			return instance;
		}
	}

	public RoadType GetRoadType(int Id)
	{
		return (RoadType)System.Enum.Parse(typeof(RoadType), base.GetProperty ("RoadType", Id));
	}

	public int GetVsn(int Id)
	{
		return int.Parse(base.GetProperty ("Vsn", Id));
	}

	/// <summary>
	/// The main lanes as written, e.g. "Left|Middle"; the count of its parts is the lane count.
	/// </summary>
	public string GetSMainType(int Id)
	{
		return base.GetProperty ("MainType", Id);
	}

	public MainType GetMainType(int Id)
	{
		return RoadConst.GetMainType(GetSMainType(Id));
	}

	public SecondaryType GetSecondaryType(int Id)
	{
		return (SecondaryType)System.Enum.Parse(typeof(SecondaryType), base.GetProperty ("SecondaryType", Id));
	}

	public float GetItemGroupLength(int Id)
	{
		return float.Parse(base.GetProperty ("Length", Id), CultureInfo.InvariantCulture);
	}

	public string GetItemGroupContent(int Id)
	{
		return base.GetProperty ("Content", Id);
	}
}
