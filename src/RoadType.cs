/// <summary>
/// Straight road kinds, one each for corridor, elevator and office.
/// </summary>
public enum RoadType
{
	CorridorStraight,
	ElevatorStraight,
	OfficeStraight
}
