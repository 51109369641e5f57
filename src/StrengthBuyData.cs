/// <summary>
/// Singleton over "Data/StrengthBuyData" giving, per integer id, the StrengthAdd amount and its
/// Cost, both parsed with int.Parse.
/// </summary>
public class StrengthBuyData : IData {
	static StrengthBuyData instance;
	StrengthBuyData()
	{
		InitData("Data/StrengthBuyData");
	}
	
	public static StrengthBuyData Instance{
		get{
			if(instance == null)
				instance = new StrengthBuyData ();
			return instance;
		}
	}

	public int GetStrengthAdd(int id)
	{
		return int.Parse(base.GetProperty ("StrengthAdd", id));
	}

	public int GetCost(int id)
	{
		return int.Parse(base.GetProperty ("Cost", id));
	}
}
