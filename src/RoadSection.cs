/// <summary>
/// Where a road piece sits in its item group. Middle is no flag, so a group's pieces are Start,
/// Middle, ..., End (Middle | End reads as End), and a one-piece group is Start | End.
/// </summary>
[System.Flags]
public enum RoadSection
{
	Middle = 0,
	Start = 1,
	End = 2,
	LevelUp = 4,
	LevelUpEnd = 8
}
