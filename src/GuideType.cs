/// <summary>
/// Names four guide kinds, Left, Right, Jump and Roll, valued 0 to 3.
/// </summary>
public enum GuideType
{
	Left,
	Right,
	Jump,
	Roll
}
