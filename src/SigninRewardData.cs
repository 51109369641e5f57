/// <summary>
/// Singleton over "Data/SigninRewardData", read by id; the RewardId and RewardCount cells become
/// int arrays through ConvertTool with '|' as separator, while Note is returned as text.
/// </summary>
public class SigninRewardData : IData {
	static SigninRewardData instance;
	SigninRewardData()
	{
		InitData("Data/SigninRewardData");
	}
	
	public static SigninRewardData Instance{
		get{
			if(instance == null)
				instance = new SigninRewardData ();
			return instance;
		}
	}

	public int[] GetRewardId(int id)
	{
		return ConvertTool.StringToAnyTypeArray<int> (base.GetProperty ("RewardId", id), '|');
	}

	public int[] GetRewardCount(int id)
	{
		return ConvertTool.StringToAnyTypeArray<int> (base.GetProperty ("RewardCount", id), '|');
	}

	public string GetNote(int id)
	{
		return base.GetProperty ("Note", id);
	}
}
