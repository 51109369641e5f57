using System;
using System.Globalization;

/// <summary>
/// The run helper offers, one row per GameHelpType (1 RunHelperFree, 2 RunHelperPay,
/// 3 PowerHelperFree, 4 PowerHelperPay). The title, description and both side icons are read from
/// the offered row; the target and the gift from the row of each side.
/// </summary>
public class GameHelpBoxData : IData {
	static GameHelpBoxData instance;
	GameHelpBoxData()
	{
		InitData("Data/GameHelpBoxData");
	}

	public static GameHelpBoxData Instance{
		get{
			if(instance == null)
				instance = new GameHelpBoxData ();
			return instance;
		}
	}

	public string GetTitle(int id)
	{
		return base.GetProperty ("Title", id);
	}

	public string GetDescription(int id)
	{
		return base.GetProperty ("Description", id);
	}

	public string GetLeftIcon(int id)
	{
		return base.GetProperty ("LeftIcon", id);
	}

	public string GetRightIcon(int id)
	{
		return base.GetProperty ("RightIcon", id);
	}

	public string GetTargetIcon(int id)
	{
		return base.GetProperty ("TargetIcon", id);
	}

	public string GetTargetDesc(int id)
	{
		return base.GetProperty ("TargetDesc", id);
	}

	/// <summary>
	/// The speed the free run help adds to the run speed, or the power a power help adds.
	/// </summary>
	public float GetTargetCount(int id)
	{
		return float.Parse(base.GetProperty ("TargetCount", id), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The gift's PlayerData.ItemType as its number; the table holds the name.
	/// </summary>
	public int GetGiftType(int id)
	{
		return (int)Enum.Parse(typeof(PlayerData.ItemType), base.GetProperty ("GiftType", id));
	}

	public string GetGiftIcon(int id)
	{
		return base.GetProperty ("GiftIcon", id);
	}

	public int GetGiftCount(int id)
	{
		return int.Parse(base.GetProperty ("GiftCount", id));
	}
}
