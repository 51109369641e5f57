/// <summary>
/// The treasure boxes ScoreXunBaoBox offers on a level's first pass, one row per star count (1-3):
/// four RewardData ids and their counts, "2|8|4|14" and "200|1|1|1".
/// </summary>
public class XunBaoRewardData : IData {
	static XunBaoRewardData instance;
	XunBaoRewardData()
	{
		InitData("Data/XunBaoRewardData");
	}

	public static XunBaoRewardData Instance{
		get{
			if(instance == null)
				instance = new XunBaoRewardData ();
			return instance;
		}
	}

	public int[] GetRewardIdArr(int starCount)
	{
		return ConvertTool.StringToAnyTypeArray<int> (base.GetProperty ("RewardIds", starCount), '|');
	}

	public int[] GetRewardCountArr(int starCount)
	{
		return ConvertTool.StringToAnyTypeArray<int> (base.GetProperty ("RewardCounts", starCount), '|');
	}
}
