using UnityEngine;
using DG.Tweening;

/// <summary>
/// The settings dialog. Its one button opens the redeem-code box over it; that box hands input
/// back to the dialog layer when it closes.
/// </summary>
public class SettingBox : UIBoxBase
{
	float playTime = 0.4f;
	Vector3 hidePos = new Vector3(0, 1000, 0);

	public override void Show()
	{
		gameObject.SetActive(true);
		DOTween.Kill(transform, false);
		if (QualitySetting.IsHighQuality)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.localScale = Vector3.one;
			transform.localPosition = hidePos;
			transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
		}
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.SettingBox, 0f, 0.5f);
	}

	public override void Hide()
	{
		DOTween.Kill(transform, false);
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
		UIController.Instance.Hide(UIBoxType.SettingBox);
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.SettingBox, 0f);
		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
	}

	public override void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}

	void HideCallBack()
	{
		gameObject.SetActive(false);
	}

	void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}

	void KeyConversionBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		UIController.Instance.Show(UIBoxType.KeyConversionBox);
	}
}
