/*
 * Drives the player's shadow sprite from GameData events. Jumps and flights switch on per-frame
 * tracking that sinks, grows and fades the shadow with the player's height over the road. The Null
 * state resets it, and fly phases fade it out or in with DOTween.
 */
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins.Options;
using DG.Tweening;
using UnityEngine;

public class ShadowController : MonoBehaviour
{
	public tk2dSprite sprite;

	private bool isActiveChange;

	private float changeDelta;

	private float shadowPosY;

	private void OnEnable()
	{
		MonoSingletonBase<GameData>.Instance.PlayerStateChangeEvent += PlayerStateChange;
		MonoSingletonBase<GameData>.Instance.PlayerFlyStateChangeEvent += PlayerFlyStateChange;
	}

	private void PlayerStateChange(PlayerState playerState)
	{
		switch (playerState)
		{
		case PlayerState.Jump:
		case PlayerState.FlyLeft:
		case PlayerState.FlyRight:
			isActiveChange = true;
			break;
		// States with no case leave the shadow as it is, tracking included.
		case PlayerState.Null:
			isActiveChange = false;
			base.transform.localScale = Vector3.one;
			base.transform.localPosition = new Vector3(0f, 0.2f, 0f);
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f);
			break;
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update, so it reads the player's position after this frame's
	/// movement.
	/// </summary>
	private void LateUpdate()
	{
		if (isActiveChange)
		{
			// Height h above the current road is clamped at 0. The shadow drops by h from its rest
			// y of 0.2, scales to 1 + h/2 and takes alpha 1 - h/2; at h = 1 that gives y -0.8,
			// scale 1.5 and alpha 0.5.
			shadowPosY = PlayerController.Instance.transform.localPosition.y - MonoSingletonBase<GameData>.Instance.CurRoadHeight;
			if (shadowPosY < 0f)
			{
				shadowPosY = 0f;
			}
			changeDelta = shadowPosY * 0.5f;
			base.transform.localPosition = new Vector3(0f, 0.2f - shadowPosY, 0f);
			base.transform.localScale = new Vector3(changeDelta, changeDelta, changeDelta) + Vector3.one;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - changeDelta);
		}
	}

	private void PlayerFlyStateChange(PlayerFlyState playerState)
	{
		switch (playerState)
		{
		case PlayerFlyState.BeforeFlyLeft:
		case PlayerFlyState.BeforeFlyRight:
			// Target colours copy the current RGB at call time, so only alpha is animated; these
			// fades last 0.5 s.
			DOTween.To(() => sprite.color, delegate(ColorWrapper x)
			{
				sprite.color = x;
			}, new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f), 0.5f);
			break;
		case PlayerFlyState.Null:
		case PlayerFlyState.AfterFlyLeft:
		case PlayerFlyState.AfterFlyRight:
			DOTween.To(() => sprite.color, delegate(ColorWrapper x)
			{
				sprite.color = x;
			}, new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f), 0.5f);
			break;
		}
	}

	public void HideShadow()
	{
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
	}

	/// <summary>
	/// Fades back in over 2 s, four times longer than the fly-phase fades.
	/// </summary>
	public void ShowShadow()
	{
		DOTween.To(() => sprite.color, delegate(ColorWrapper x)
		{
			sprite.color = x;
		}, new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f), 2f);
	}
}
