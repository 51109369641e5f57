/*
 * Shows a pointing hand over the revive button on the guide layer. When the button is tapped, it
 * clears the guide flag and revives through RebornBox. Show starts a looping hand tween tagged
 * HandQuence, which RebornOnClick kills by that id, and the back key stays disabled until that
 * tap.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;

public class RebornGuide : MonoBehaviour 
{
	public static RebornGuide Instance;

	public GameObject RebornBtn;
	public Transform Hand;
	public Transform PointParticle;

	private Sequence handSequence;
	private Vector3 HandPos = new Vector3(30,-45,0);
	private Vector3 MovePos = new Vector3(51,-59,0);

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		GameBackClickManage.Instance.AndroidBackKeyEnable = false;
		BlackBGController.Instance.ShowBlackBG(GameDialogType.RebornGuideBox, 0f);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.GuideLayer);

		this.gameObject.SetActive(true);
		// The hand and the particle are placed relative to the button's local position, so they
		// follow wherever the button is laid out.
		Hand.localPosition = RebornBtn.transform.localPosition +HandPos;
		PointParticle.localPosition = RebornBtn.transform.localPosition;

		// Yoyo looping with int.MaxValue plays the 0.5 second move back and forth for as long as
		// the guide stays open.
		handSequence = DOTween.Sequence ().SetId ("HandQuence").SetLoops (int.MaxValue, LoopType.Yoyo);
		handSequence.Append (Hand.DOLocalMove (RebornBtn.transform.localPosition + MovePos, 0.5f, false));

		handSequence.Play ();
	}

	private void RebornOnClick()
	{
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		// Clearing the flag keeps RebornBox.ShowGuide from choosing this guide again.
		PlayerData.Instance.SetShowRebornGuide (false);
		DOTween.Kill ("HandQuence");
        gameObject.SetActive(false);
		RebornBox.Instance.RebornAnim();
	}
}
