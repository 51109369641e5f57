/*
 * Slides the quit confirmation panel in from above and back out with DOTween, dimming the
 * background while it is open. Cancelling or the back key hides it and restores UI input, while
 * confirming saves player data and quits the application.
 */
using UnityEngine;
using DG.Tweening;

public class QuitGameBoxControl : UIBoxBase
{
	float playTime = 0.3f;
	Vector3 hidePos = new Vector3(0, 800, 0);
	public override void Init()
	{
	}

	public override void Show()
	{
		transform.localPosition = hidePos;
		gameObject.SetActive(true);
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.QuitGameBox, 0f, 0.5f);

		// Kills a hide tween still in flight, so its OnComplete cannot deactivate the panel after
		// it has reappeared.
		transform.DOKill();
		transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
	}

	public override void Hide()
	{
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.QuitGameBox, 0f);
		UIController.Instance.Hide(UIBoxType.QuitGameBox);
		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
		transform.DOKill();
		transform.DOLocalMove(hidePos, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
	}

	public override void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
		Hide();
	}

	void HideCallBack()
	{
		gameObject.SetActive(false);
	}

	void CancelQuitOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		Hide();
	}

	void SureQuitOnClick()
	{
		SingletonBase<PlayerData>.Instance.SaveData();
		Application.Quit();
	}
}
