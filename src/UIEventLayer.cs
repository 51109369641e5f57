/// <summary>
/// Which layer the menu cameras take input on; UIEventLayerController maps each to its mask.
/// </summary>
public enum UIEventLayer
{
	Nothing,
	EveryThing,
	UI,
	Dialog,
	SecondDialog,
	ThirdDialog,
	FourthDialog
}
