/// <summary>
/// The player's movement states: none, running, jump, roll, or fly left or right.
/// </summary>
public enum PlayerState
{
	Null,
	Running,
	Jump,
	Roll,
	FlyLeft,
	FlyRight
}
