/// <summary>
/// Fly phases of the player: none, or before or after a left or right fly.
/// </summary>
public enum PlayerFlyState
{
	Null,
	BeforeFlyLeft,
	AfterFlyLeft,
	BeforeFlyRight,
	AfterFlyRight
}
