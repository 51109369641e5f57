/*
 * Shows a complaint contact box with a phone number. Init loads the text, Show puts the platform's
 * number in place of the TelephoneNumber placeholder and animates the box in, and the complain
 * button opens a tel: link before hiding.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ComplainBoxControl : UIBoxBase
{	
	
	public EasyFontTextMesh phoneNumber;
	
	float playTime = 0.4f;
	
	Vector3 hidePos = new Vector3(0,1000, 0);
	
    public override void Init()
	{
		phoneNumber.text = ComplainData.Instance.GetContent(ComplainData.ComplainType.Phone);
	}
	
	public override void Show()
	{
		// Once replaced, the placeholder is gone from the text, so later calls to Show leave it
		// unchanged.
		phoneNumber.text = phoneNumber.text.Replace("TelephoneNumber", PlatformSetting.Instance.TelephoneNumber);
        this.gameObject.SetActive(true);
		// A hide still sliding out is stopped, so its callback cannot deactivate the box.
		transform.DOKill();
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.ComplainBox, 0f, 0.5f);		
		
		if(QualitySetting.IsHighQuality)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
        	transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.localPosition = hidePos;
			transform.localScale = Vector3.one;
			transform.DOLocalMove(Vector3.zero, playTime, false).SetEase(Ease.OutElastic);
		}
	}
	
	public override void Hide()
	{
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.ComplainBox, 0f);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
		UIController.Instance.Hide(UIBoxType.ComplainBox);
		
		// Slides to the negated offset, below the screen. HideCallBack deactivates the box only
		// when the slide completes.
		transform.DOLocalMove(-hidePos, playTime, false).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
	}

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
	
	void HideCallBack()
    {
        this.gameObject.SetActive(false);
    }
	
	void CloseBtOnClick()
	{
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
	
	void ComplainBtOnClick()
	{
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		// The box hides right after OpenURL returns, whether or not a call was placed.
		string telUrl = "tel:" + PlatformSetting.Instance.TelephoneNumber;
		
		Application.OpenURL(telUrl);
		
		Hide();
	}
}
