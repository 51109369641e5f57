/*
 * Offers a paid purchase that raises the OwnSkill of the model in modelId straight to its maximum
 * level. Show fills the price and tip texts and lays out the buttons through PayVersionSetting. It
 * then loads the skill icon and name from the skill name plus current level and slides the box in
 * from above. BuyBtnOnClick starts a payment whose callback, on "Success", writes the max level,
 * refreshes PlayerOwnSkill and closes the box; close and back only hide it.
 */
using UnityEngine;
using DG.Tweening;

public class OneKeySkillFullLevelBox : UIBoxBase
{

	public static OneKeySkillFullLevelBox Instance;

	public tk2dSprite skillIcon;
	public EasyFontTextMesh eftmSkillName;
	public EasyFontTextMesh TipText;
	public EasyFontTextMesh BuyText;
	public GameObject BuyBtn;
	public GameObject CancelBtn;
	public GameObject CloseBtn;
	public tk2dSprite CloseSprite;
	
	[HideInInspector] 
	public int modelId;
	private int curLvl;
	private string dataId;
	private string skillName;

	private float playTime = 0.4f;
	private Vector3 hidePos = new Vector3(0.0f, 1000.0f, 0.0f);

	//=======================================================
	public override void Init ()
	{
		Instance = this;
	}
	
	public override void Show ()
	{
		PayVersionSetting();
		gameObject.SetActive(true);
		DOTween.Kill(transform);
		skillName = PlayerData.Instance.GetPlayerSkillNameByModelId(modelId);
		curLvl = (PlayerData.Instance.GetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill));
		// A skill name S at level 2 gives the key "S2"; BuyCallBack reuses this key to look up the
		// max level.
		dataId = skillName + curLvl;
		skillIcon.SetSprite(PlayerSkillData.Instance.GetIconName(dataId));
		skillIcon.scale = new Vector3(0.7f, 0.7f, 0.7f);
		eftmSkillName.text = PlayerSkillData.Instance.GetName(dataId);

		transform.localPosition = hidePos;

		// High quality uses the elastic ease; otherwise the box slides in with InOutBack.
		if(QualitySetting.IsHighQuality)
		{
			transform.DOLocalMove( Vector3.zero, playTime ).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.DOLocalMove( Vector3.zero, playTime).SetEase(Ease.InOutBack);
		}
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.OneKeySkillFullLevelBox, 0.0f, 0.5f);
	}
	
	public override void Hide ()
	{
		UIController.Instance.Hide(UIBoxType.OneKeySkillFullLevelBox);
		
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.OneKeySkillFullLevelBox, 0.0f);
		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCall);
	}
	
	public override void Back ()
	{
		AudioManger.Instance.PlaySound( AudioManger.SoundName.CloseBtClick, 101);
		Hide();
	}

	private void HideCall()
	{
		gameObject.SetActive(false);
	}

	private void PayVersionSetting()
	{
		if(PlayerData.Instance.GetPayVersionEnable())
		{
			PayJsonDataHelperMethod.SetHintText(PayJsonType.OneKeyToFullLevel, TipText);
			if(PlayerData.Instance.IsShenHeType())
			{
				// Replaces the placeholder "XX" with whatever text the skill-name label holds at
				// this moment.
				TipText.text = TipText.text.Replace("XX", eftmSkillName.text);
			}
			PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.OneKeyToFullLevel, CloseSprite);
			// Parsed with the invariant culture, so a dot decimal such as "1.99" reads the same
			// under any device locale.
			float cost = float.Parse(PayTipsData.Instance.GetCost(PayItemType.OneKeyFullLevel), System.Globalization.CultureInfo.InvariantCulture);
			BuyText.text = PayJsonData.Instance.GetButtonText(PayJsonType.OneKeyToFullLevel, cost);
		}
		else
		{
			TipText.text = PayTipsData.Instance.GetTipText(10);
			BuyText.text = PayTipsData.Instance.GetBuyText(10);
		}
		// With a cancel button, Buy and Cancel sit side by side at x ±100 and Buy gets a 200×80
		// hit box. Without one, Buy is centered, the close button shows, and Buy's hit box grows
		// to 400×300, shifted up 100.
		if(PlatformSetting.Instance.ShowCancelBtn)
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(true);
			CloseBtn.SetActive(false);
			BuyBtn.transform.localPosition = new Vector3(100.0f, -210.0f, 0.0f);
			CancelBtn.transform.localPosition = new Vector3(-100.0f, -210.0f, 0.0f);
			BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200.0f, 80.0f, 0.0f);
			BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
		}
		else
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(false);
			CloseBtn.SetActive(true);
			BuyBtn.transform.localPosition = new Vector3(0.0f, -210.0f, 0.0f);
			BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400.0f, 300.0f, 0.0f);
			BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0.0f, 100.0f, 0.0f);
		}
	}
	
	private void BuyCallBack(string result)
	{
		// Only the exact string "Success" upgrades the skill; any other result is just logged and
		// the box stays open.
		if(result.CompareTo("Success") == 0)
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, 101);
			PlayerData.Instance.SetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill, PlayerSkillData.Instance.GetMaxLevel(dataId));
			PlayerOwnSkill.Instance.InitData(modelId);
			UIBlackBGController.Instance.HideBlackBG(UIBoxType.OneKeySkillFullLevelBox, 0.0f);
			Hide();
			// 收集信息
			CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_OneKeyFullLevel, new string[]{"技能满级", skillName + "_" + PlayerSkillData.Instance.GetMaxLevel(dataId)});
		}
		else
		{
			Debug.Log("支付失败");
		}
	}

	private void CloseBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.OneKeySkillFullLevelBox, 0.0f);
		Hide();
	}

	private void BuyBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);	
		PayBuild.PayBuildPayManage.Instance.Pay(10, BuyCallBack);
	}
}
