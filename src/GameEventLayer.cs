/// <summary>
/// Which layer the run's cameras take input on; GameEventLayerController maps each to its mask.
/// </summary>
public enum GameEventLayer
{
	Nothing,
	UI,
	Dialog,
	SecondDialog,
	ThirdDialog,
	ForthDialog,
	GuideLayer
}
