using UnityEngine;

/// <summary>
/// A bar whose front sprite is as wide as the shown fraction of BarFrontLength.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	public tk2dSlicedSprite BarFront;
	public float BarFrontLength = 170;

	/// <summary>
	/// progress is a fraction of the whole bar; the height is kept.
	/// </summary>
	public void SetProgress(float progress)
	{
		BarFront.dimensions = new Vector2(BarFrontLength * progress, BarFront.dimensions.y);
	}
}
