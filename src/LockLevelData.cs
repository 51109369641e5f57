/// <summary>
/// One row per locked section of the level map, in map order. Row i matches index i - 1 of the
/// player's LockLevelState.
/// </summary>
public class LockLevelData : IData {
	static LockLevelData instance;
	LockLevelData()
	{
		InitData("Data/LockLevelData");
	}

	public static LockLevelData Instance{
		get{
			if(instance == null)
				instance = new LockLevelData ();
			return instance;
		}
	}

	/// <summary>
	/// The first level of the section: level 11 stays behind the cloud until the section opens.
	/// </summary>
	public int GetLevel(int id)
	{
		return int.Parse(base.GetProperty ("Level", id));
	}

	/// <summary>
	/// The total stars needed to open the section for free.
	/// </summary>
	public int GetStarCount(int id)
	{
		return int.Parse(base.GetProperty ("StarCount", id));
	}
}
