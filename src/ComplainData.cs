/// <summary>
/// Texts of the complaint box, keyed by ComplainType. The phone text keeps the placeholder
/// "TelephoneNumber", which the box replaces with the platform's number.
/// </summary>
public class ComplainData : IData {
	public enum ComplainType
	{
		Phone = 1
	}

	static ComplainData instance;
	ComplainData()
	{
		InitData("Data/ComplainData");
	}

	public static ComplainData Instance{
		get{
			if(instance == null)
				instance = new ComplainData ();
			return instance;
		}
	}

	public string GetContent(ComplainType type)
	{
		return base.GetProperty ("Content", (int)type);
	}
}
