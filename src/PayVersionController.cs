/// <summary>
/// Counters and flags of the pay version's automatic pop-ups. They live for the whole process, so
/// they carry over scene loads and start again with each launch.
/// </summary>
public class PayVersionController
{
	// Visits to the hero box once the new-player bag's level is reached (ModelBox).
	public static int enterModelBoxCount = 0;
	// Visits to the hero upgrade view (ModelBox, GameModelBox); odd visits offer the full level.
	public static int enterGameModelUpdateBoxCount = 0;
	// Visits to the main screen once the happy-play gift's level is reached (MainInterfaceControl).
	public static int enterCounterForChanwanGift = 0;
	// Qualifying visits to the level select box (DuplicateBoxManage).
	public static int enterDuplicateBoxCount = 0;
	// The level select box opens the selected level's info box once per launch, then clears this.
	public static bool isPopupNextLevelInfoBox = true;
	// The hero box shows the saved hero on its first showing of a launch, then clears this.
	public static bool firstEnterGame = true;
}

/// <summary>
/// The pay version's kinds, stored by name as PlayerData's "PayVersionType". IsLiBaoType matches
/// any name containing "LiBao".
/// </summary>
public enum PayVersionItemType
{
	ShenHe,
	ChangWan,
	LiBao
}
