/// <summary>
/// The conversion recipes, rows 1 to 5: MaterialCount of ItemType buys one TargetItemType. Both
/// types are PlayerData.ItemType names, and each row's ItemType is distinct because the centre
/// names its items after it.
/// </summary>
public class ConversionCenterData : IData {
	static ConversionCenterData instance;
	ConversionCenterData()
	{
		InitData("Data/ConversionCenterData");
	}

	public static ConversionCenterData Instance{
		get{
			if(instance == null)
				instance = new ConversionCenterData ();
			return instance;
		}
	}

	public string GetItemType(int id)
	{
		return base.GetProperty ("ItemType", id);
	}

	public string GetTargetItemType(int id)
	{
		return base.GetProperty ("TargetItemType", id);
	}

	public int GetMaterialCount(int id)
	{
		return int.Parse(base.GetProperty ("MaterialCount", id));
	}

	public string GetMaterialIcon(int id)
	{
		return base.GetProperty ("MaterialIcon", id);
	}

	public string GetTargetIcon(int id)
	{
		return base.GetProperty ("TargetIcon", id);
	}

	public string GetTargetName(int id)
	{
		return base.GetProperty ("TargetName", id);
	}
}
