/// <summary>
/// Whether the device shows the richer effects (elastic tweens, particles).
/// </summary>
public class QualitySetting
{
	public static bool IsHighQuality = true;
}
