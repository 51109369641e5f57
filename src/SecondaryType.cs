/// <summary>
/// Which side lanes a road piece has.
/// </summary>
public enum SecondaryType
{
	Null,
	None,
	Left,
	Right,
	All
}
