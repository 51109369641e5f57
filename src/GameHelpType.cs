/// <summary>
/// The help a level gives at its start; LevelData's LevelGift holds the number (0 for none).
/// </summary>
public enum GameHelpType
{
	RunHelperFree = 1,
	RunHelperPay,
	PowerHelperFree,
	PowerHelperPay
}
