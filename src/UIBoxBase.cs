using DG.Tweening;
using UnityEngine;

/// <summary>
/// A menu box. UIController records the box that was current as preBoxType when it shows one.
/// </summary>
public class UIBoxBase : MonoBehaviour
{
	[HideInInspector]
	public UIBoxType preBoxType;

	public virtual void Init()
	{
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void Back()
	{
		Hide();
	}

	/// <summary>
	/// Brings a dialog in over the backdrop: scaled up, or slid down where effects are low.
	/// </summary>
	protected void ShowDialog(UIBoxType boxType)
	{
		gameObject.SetActive(true);
		DOTween.Kill(transform, false);
		if (QualitySetting.IsHighQuality)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.localScale = Vector3.one;
			transform.localPosition = new Vector3(0, 1000, 0);
			transform.DOLocalMove(Vector3.zero, 0.4f).SetEase(Ease.OutBack);
		}
		UIBlackBGController.Instance.ShowBlackBG(boxType, 0f, 0.5f);
	}

	/// <summary>
	/// Slides a dialog out and switches it off, handing the back key and input to the box beneath.
	/// </summary>
	protected void HideDialog(UIBoxType boxType)
	{
		DOTween.Kill(transform, false);
		transform.DOLocalMove(new Vector3(0, -1000, 0), 0.4f).SetEase(Ease.InOutBack).OnComplete(() => gameObject.SetActive(false));
		UIController.Instance.Hide(boxType);
		UIBlackBGController.Instance.HideBlackBG(boxType, 0f);
		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
	}

	protected void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
}
