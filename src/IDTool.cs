/// <summary>
/// Splits model ids into kind and level, e.g. 1205 gives kind 12, level 5; stat steps truncate,
/// then divide by 100, protect by 40.
/// </summary>
public class IDTool {

	public static int GetLevel(int modelId){
		return modelId % 100;
	}

	public static int GetModleKind(int modelId)
	{
		return modelId / 100;
	}

	public static int GetHPStep(float hp)
	{
		return (int)hp / 100;
	}

	public static int GetAttackStep(float attack)
	{
		return (int)attack / 100;
	}

	public static int GetProtectStep(float protect)
	{
		return (int)protect / 40;
	}


}
