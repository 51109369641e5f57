/// <summary>
/// Lane positions left to right, main lanes between secondary ones, plus Null.
/// </summary>
public enum RoadPosition
{
	Null,
	SecondaryLeft,
	MainLeft,
	MainMiddle,
	MainRight,
	SecondaryRight
}
