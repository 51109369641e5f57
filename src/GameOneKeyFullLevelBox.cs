/*
 * Offers a paid one-key upgrade of the shown model to full level as a third-level dialog over
 * GameModelBox. InitData fills the name and icon and keeps the GameUpgradePart whose
 * UpgradeToFullLevelCallBack receives the result of pay item 10. Show sets the texts and button
 * layout through PayVersionSetting, scales the box in and takes back-key focus. Hide returns focus
 * to GameModelBox and restores the saved PreType.
 */
using UnityEngine;
using DG.Tweening;
using PayBuild;

public class GameOneKeyFullLevelBox : MonoBehaviour 
{
	#region Variable

	public static GameOneKeyFullLevelBox Instance;

	public tk2dSprite IconSprite;
	public EasyFontTextMesh NameText;
	public EasyFontTextMesh HintText;
	public EasyFontTextMesh PayBtText;

	public GameObject BuyBtn;
	public GameObject CancelBtn;
	public GameObject CloseBtn;

	public tk2dSprite CloseSprte;

	/// <summary>
	/// The upgrade panel that handles the pay result; set by InitData.
	/// </summary>
	private GameUpgradePart itemData;
	/// <summary>
	/// PreType as it was before Show overwrote it; Hide puts it back.
	/// </summary>
	private GameDialogType preBoxType;

	private float playTime = 0.4f;
	private Vector3 hidePos = new Vector3(0, 1000, 0);

	#endregion

	#region Public Function

	public void Init()
	{
		Instance = this;
	}

	/// <summary>
	/// Must run before Show, because the "XX" replacement in PayVersionSetting reads NameText.
	/// </summary>
	public void InitData(int modelId, GameUpgradePart itemData)
	{
		this.itemData = itemData;
		NameText.text = ModelData.Instance.GetName(modelId);
		
		IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
	}

	public void Show()
	{	
		PayVersionSetting();

		gameObject.SetActive(true);
		transform.DOKill();

		// The box always grows from zero scale at the center; the quality setting only picks the
		// ease.
		transform.localScale = Vector3.zero;
		transform.localPosition = Vector3.zero;

		if(QualitySetting.IsHighQuality)
		{
			transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
		}


		preBoxType = GameBackClickManage.Instance.PreType;
		GameBackClickManage.Instance.CurType = GameDialogType.GameOneKeyFullLevelBox;
		// The back chain from this dialog leads to the model box.
		GameBackClickManage.Instance.PreType = GameDialogType.GameModelBox;
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.ThirdDialog);
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GameOneKeyFullLevelBox);
	}

	public void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}

	public void Hide()
	{
		transform.DOKill();
		// The box slides toward -hidePos and is deactivated only in HideCallBack when the slide
		// ends.
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.OutBack).OnComplete(HideCallBack);

		GameBackClickManage.Instance.CurType = GameDialogType.GameModelBox;
		GameBackClickManage.Instance.PreType = preBoxType;
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.SecondDialog);
		BlackBGController.Instance.HideBlackBG(GameDialogType.GameOneKeyFullLevelBox);
	}


	private void PayVersionSetting()
	{
		if(PlayerData.Instance.GetPayVersionEnable())
		{
			PayJsonDataHelperMethod.SetHintText(PayJsonType.OneKeyToFullLevel, HintText);
			if(PlayerData.Instance.IsShenHeType())
			{
				// For this type, the "XX" placeholder in the hint is replaced with the model name.
				HintText.text = HintText.text.Replace("XX", NameText.text);
			}

			PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.OneKeyToFullLevel, CloseSprte);
			// Invariant culture keeps '.' as the decimal separator under any device locale.
			float curPayCost = float.Parse(PayTipsData.Instance.GetCost(PayItemType.OneKeyFullLevel), System.Globalization.CultureInfo.InvariantCulture);
			PayBtText.text = PayJsonData.Instance.GetButtonText(PayJsonType.OneKeyToFullLevel, curPayCost);
		}
		else
		{
			HintText.text = PayTipsData.Instance.GetTipText(10);
			PayBtText.text = PayTipsData.Instance.GetBuyText(10);
		}

		// With a cancel button, buy and cancel sit side by side at x ±100 and the buy collider is
		// 200×80. Without it, buy is centered and its collider grows to 400×300 with its center
		// 100 up, so taps above the button also count as buying.
		if(PlatformSetting.Instance.ShowCancelBtn)
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(true);
			CloseBtn.SetActive(false);
			BuyBtn.transform.localPosition = new Vector3(100, -210, 0);
			CancelBtn.transform.localPosition = new Vector3(-100, -210, 0);
			BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200, 80, 0);
			BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
		}
		else
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(false);
			CloseBtn.SetActive(true);
			BuyBtn.transform.localPosition = new Vector3(0, -210, 0);
			BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0);
			BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);
		}

	}

	#endregion

	#region  Button CallBack

	private void SureBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		// The pay result goes straight to the GameUpgradePart; this handler does not hide the box.
		PayBuild.PayBuildPayManage.Instance.Pay(10, itemData.UpgradeToFullLevelCallBack);
	}

	private void CloseBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
	#endregion


	#region Call Back

	private void HideCallBack()
	{
		gameObject.SetActive(false);
	}
	#endregion
}
