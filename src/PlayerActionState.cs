/// <summary>
/// The direction of the runner's last lane change; None is another name for Null.
/// </summary>
public enum PlayerActionState
{
	Null,
	None = Null,
	TurnLeft,
	TurnRight
}
