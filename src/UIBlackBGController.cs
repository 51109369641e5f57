using DG.Tweening;
using UnityEngine;

/// <summary>
/// The menu's one dimming backdrop, moved onto the layer of the box that shows, just under it.
/// </summary>
public class UIBlackBGController : MonoBehaviour
{
	public static UIBlackBGController Instance;

	private tk2dSprite blackBg;

	public void Init()
	{
		Instance = this;
		blackBg = GetComponent<tk2dSprite>();
	}

	public void ShowBlackBG(UIBoxType boxType, float showTime = 0, float alpha = 0.5f)
	{
		gameObject.layer = GetLayer(boxType);
		FadeTo(alpha, showTime);
	}

	/// <summary>
	/// Closing a second-level box leaves the backdrop under the box beneath it.
	/// </summary>
	public void HideBlackBG(UIBoxType boxType, float showTime = 0)
	{
		if (GetLayer(boxType) == 13)
		{
			gameObject.layer = 12;
			FadeTo(0.5f, showTime);
		}
		else
		{
			FadeTo(0, showTime);
		}
	}

	private int GetLayer(UIBoxType boxType)
	{
		switch (boxType)
		{
			case UIBoxType.KeyConversionBox:
			case UIBoxType.KeyConversionReward:
			case UIBoxType.ShopSureBox:
			case UIBoxType.GiftBox:
			case UIBoxType.OneKeySkillFullLevelBox:
			case UIBoxType.TurnplateReward:
			case UIBoxType.SigninReward:
			case UIBoxType.WaitingBox:
				return 13;
			default:
				return 12;
		}
	}

	private void FadeTo(float alpha, float showTime)
	{
		DOTween.Kill("UIBlackBgTween");
		DOTween.To(() => blackBg.color, x => blackBg.color = x, new Color(1, 1, 1, alpha), showTime).SetId("UIBlackBgTween");
	}
}
