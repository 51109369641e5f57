/// <summary>
/// Singleton over "Data/TurnplateData" giving, per integer id, a note plus reward id, reward count
/// and probability, the last three parsed with int.Parse so non-numeric cells throw.
/// </summary>
public class TurnplateData : IData {
	static TurnplateData instance;
	TurnplateData()
	{
		InitData("Data/TurnplateData");
	}
	
	public static TurnplateData Instance{
		get{
			if(instance == null)
				instance = new TurnplateData ();
			return instance;
		}
	}

	public string GetNote(int id)
	{
		return base.GetProperty ("Note", id);
	}

	public int GetRewardCount(int id)
	{
		return int.Parse(base.GetProperty ("RewardCount", id));
	}

	public int GetRewardId(int id)
	{
		return int.Parse(base.GetProperty ("RewardId", id));
	}

	public int GetProbability(int id)
	{
		return int.Parse(base.GetProperty ("Probability", id));
	}
}
