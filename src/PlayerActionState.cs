public enum PlayerActionState
{
	Null,
	None,
	TurnLeft,
	TurnRight
}
