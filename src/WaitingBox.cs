/*
 * Modal waiting spinner. Show records the current box type and input layer, blocks input, shows
 * the dark backdrop and spins the arrow in an endless one-second loop. Hide restores both saved
 * values and kills the spin, so it relies on Show having run first.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 等待菊花 
/// </summary>
public class WaitingBox : UIBoxBase {

	public  static  WaitingBox Instance;
	public Transform ArrowTran;

	private UIEventLayer preUIEventLayer;


	public override void  Init ()
	{
		Instance = this;
	}



	public override void  Show ()
	{
		preBoxType = UIController.Instance.curBoxType;
		preUIEventLayer = UIEventLayerController.Instance.curUIEventLayer;
		UIEventLayerController.Instance.SetEventLayer(UIEventLayer.Nothing);
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.WaitingBox,0,0.5f);
		gameObject.SetActive(true);

		ArrowTran.localEulerAngles = Vector3.zero;
		ArrowTran.DOLocalRotate(new Vector3(0 ,0,360),1,RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(int.MaxValue,LoopType.Restart);
	}

 
	public override void  Back ()
	{

	}




	public override void  Hide ()
	{
		UIEventLayerController.Instance.SetEventLayer(preUIEventLayer);
		UIBlackBGController.Instance.ShowBlackBG(preBoxType,0,0.5f);
		DOTween.Kill(ArrowTran);
		gameObject.SetActive(false);
	}



	 
}
