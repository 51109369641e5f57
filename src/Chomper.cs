using UnityEngine;

/// <summary>
/// 食人鱼: an obstacle monster that can be kicked aside; ObstacleBase calls LeftHurt or RightHurt
/// when the player kicks it to that side.
/// </summary>
public class Chomper : ObstacleBase
{
	public Animation anim;

	/// <summary>
	/// 被踢向左边
	/// </summary>
	public void LeftHurt()
	{
		anim.Play("LeftHurt");
	}

	/// <summary>
	/// 被踢向右边
	/// </summary>
	public void RightHurt()
	{
		anim.Play("RightHurt");
	}

	public override void Reset()
	{
		anim.Stop();
		base.Reset();
	}
}
