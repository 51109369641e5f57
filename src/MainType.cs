/// <summary>
/// Which main lanes a road piece has: single lanes are flags, and a combination is the OR of its
/// lanes, as RoadConst.GetMainType reads them. LeftMiddle, RightMiddle and All are the names
/// StraightRoad uses for the same combinations.
/// </summary>
[System.Flags]
public enum MainType
{
	Left = 1,
	Middle = 2,
	Right = 4,
	Left_Middle = Left | Middle,
	Middle_Right = Middle | Right,
	Left_Middle_Right = Left | Middle | Right,
	LeftMiddle = Left_Middle,
	RightMiddle = Middle_Right,
	All = Left_Middle_Right,
	MixedRoads = 8
}
