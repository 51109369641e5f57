/// <summary>
/// The rewards an exchange code grants, one row each (at most three fit the reward row).
/// </summary>
public class ExchangeCodeRewardData : IData {
	static ExchangeCodeRewardData instance;
	ExchangeCodeRewardData()
	{
		InitData("Data/ExchangeCodeRewardData");
	}

	public static ExchangeCodeRewardData Instance{
		get{
			if(instance == null)
				instance = new ExchangeCodeRewardData ();
			return instance;
		}
	}

	public int GetRewardId(int id)
	{
		return int.Parse(base.GetProperty ("RewardId", id));
	}

	public int GetRewardCount(int id)
	{
		return int.Parse(base.GetProperty ("RewardCount", id));
	}
}
