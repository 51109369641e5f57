/*
 * A popup that unlocks a role either for in-game currency or through a paid purchase. InitData
 * must run before Show, because Show's PayVersionSetting reads showModelId. InitData fills the
 * text and sprites and picks a layout from the hundreds group of the id. Show arranges the buttons
 * and animates the box in. Hide animates it out and deactivates it only when the tween completes.
 * The pay result, the gift box callback and the direct spend each end in SetPlayerData, which
 * hides the box, records the new model state and sends an analytics event.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerWakeUpBox : UIBoxBase
{
	[HideInInspector]
	public static PlayerWakeUpBox Instance;
	public tk2dSprite IconSprite;
	public tk2dSprite RoleSprite;
	public EasyFontTextMesh NameText;
	public EasyFontTextMesh DescText;
	public Transform ContentTran;
	public GameObject GetContent;
	public GameObject BuyContent;
	public tk2dSprite UpdateTypeSprite;
	public tk2dTextMesh UpdateCountText;

	public EasyFontTextMesh TipText;
	public EasyFontTextMesh BuyText;
	public EasyFontTextMesh TitleText;
	public GameObject BuyBtn;
	public GameObject CancelBtn;
	public GameObject CloseBtn;
	public tk2dSprite CloseSprte;

	private int showModelId;
	private PlayerData.ItemType upgradeType;
	private int upgradeCount;
	
	private float playTime = 0.4f;
	private Vector3 hidePos = new Vector3(0, 1000, 0);
	
	private string descStr = "召唤Name，冲击最高分。";
	
	public override void Init ()
	{
		// Instance is assigned only here, so callers such as SelectPart need Init to have run
		// first.
		Instance = this;
	}
	
	public void InitData(int modelId)
	{
		showModelId = modelId + 1;
		IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(showModelId));
		RoleSprite.SetSprite("role_" + PlayerData.Instance.GetPlayerSkillNameByModelId(showModelId));
		DescText.text = descStr.Replace("Name", ModelData.Instance.GetName(showModelId));
		upgradeType = ModelData.Instance.GetUpgradeType(showModelId);
		upgradeCount = ModelData.Instance.GetUpgradeCount(showModelId);
		// modelId / 100 is the hundreds group, so 512 gives 5. Groups 2–5 get the currency layout
		// with a cost icon and count, and groups 6 and 7 get the paid layout with table entry 11.
		// Any other group keeps whatever layout the previous call left.
		switch (modelId / 100)
		{
			case 2:
			case 3:
			case 4:
			case 5:
			ContentTran.localPosition = new Vector3(0, -60, 0);
			
			TipText.gameObject.SetActive(false);
			GetContent.SetActive(true);
			BuyContent.SetActive(false);
			
			UpdateTypeSprite.SetSprite(ModelData.Instance.GetUpgradeTypeSprite(showModelId));
			UpdateCountText.text = upgradeCount.ToString();
			break;
			
			case 6:
			case 7:
			ContentTran.localPosition = new Vector3(0, -70, 0);
			
			TipText.gameObject.SetActive(true);
			GetContent.SetActive(false);
			BuyContent.SetActive(true);
			TipText.text = PayTipsData.Instance.GetTipText(11);
			BuyText.text = PayTipsData.Instance.GetBuyText(11);
			break;
		}
		TitleText.text = PayTipsData.Instance.GetName(11);
	}
	
	public override void Show ()
	{
		PayVersionSetting();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		gameObject.SetActive(true);
		// Killing the transform's tweens without completing them stops a running hide from firing
		// HideCallBack and deactivating the box that was just reopened.
		DOTween.Kill(transform, false);
		if (QualitySetting.IsHighQuality)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			// Scale is reset here because a pop-in that was killed partway can leave it below one.
			transform.localScale = Vector3.one;
			transform.localPosition = hidePos;
			transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
		}
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.PlayerWakeUpBox, 0, 0.5f);
	}
	
	public override void Hide ()
	{
		DOTween.Kill(transform, false);
		// The box leaves downward to y -1000, the mirror of its entry point, and deactivates only
		// on completion. The controller, black background and event layer are updated at once.
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
		UIController.Instance.Hide(UIBoxType.PlayerWakeUpBox);
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.PlayerWakeUpBox, 0);
		UIEventLayerController.Instance.SetEventLayer(UIEventLayer.UI);
	}

	private void HideCallBack()
	{
		gameObject.SetActive(false);
	}
	
	private void PayVersionSetting()
	{
        if (PlayerData.Instance.GetPayVersionEnable ())
		{
			PayJsonDataHelperMethod.SetHintText(PayJsonType.OneKeyWakeUp, TipText);
			// The hint text carries an XX token that becomes the role's name.
			TipText.text = TipText.text.Replace("XX", ModelData.Instance.GetName(showModelId));
			PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.OneKeyWakeUp, CloseSprte);
			
			// The table writes the cost with a dot, so it is parsed the same under every culture.
			float cost = float.Parse(PayTipsData.Instance.GetCost(PayItemType.OneKeyWakeUp), System.Globalization.CultureInfo.InvariantCulture);
			BuyText.text = PayJsonData.Instance.GetButtonText(PayJsonType.OneKeyWakeUp, cost);
		}
		
		// When a cancel button is allowed, groups 6 and 7 place buy and cancel side by side at x
		// ±100 with a 200×80 buy hit box. All other cases show buy alone with close, using a
		// 400×300 hit box centered 100 above the button, so it spans from 50 below to 250 above.
		if (PlatformSetting.Instance.ShowCancelBtn)
		{
			if (showModelId/100==6 || showModelId/100==7)
			{
				BuyBtn.SetActive(true);
				CancelBtn.SetActive(true);
				CloseBtn.SetActive(false);
				BuyBtn.transform.localPosition = new Vector3(100, -270, 0);
				CancelBtn.transform.localPosition = new Vector3(-100, -270, 0);
				BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200, 80, 0);
				BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
			}
			else
			{
				BuyBtn.SetActive(true);
				CancelBtn.SetActive(false);
				CloseBtn.SetActive(true);
				BuyBtn.transform.localPosition = new Vector3(0, -270, 0);
				BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0);
				BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);
			}
		}
		else
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(false);
			CloseBtn.SetActive(true);
			BuyBtn.transform.localPosition = new Vector3(0, -270, 0);
			BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0);
			BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);
		}
	}
	
	private void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
	
	private void ZhaohuanOnClick()
	{
		if (showModelId/100==6 || showModelId/100==7)
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
			PayBuild.PayBuildPayManage.Instance.Pay(11, GetPlayerPayCallBack);
		}
		else
		{
			// When funds are short, the gift box is offered and its callback performs the spend.
			// An upgrade type other than Coin or Jewel does nothing here.
			if (upgradeCount > PlayerData.Instance.GetItemNum(upgradeType))
			{
				if (upgradeType == PlayerData.ItemType.Coin)
				{
					GiftBox.Instance.Show(GiftType.CoinGift, GiftBoxCallBack);
				}
				else if (upgradeType == PlayerData.ItemType.Jewel)
				{
					GiftBox.Instance.Show(GiftType.JewelGift, GiftBoxCallBack);
				}
			}
			else
			{
				AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
				PlayerData.Instance.ReduceItemNum(upgradeType, upgradeCount);
				SetPlayerData();
			}
		}
	}
	
	private void SetPlayerData()
	{
		Hide();
		PlayerData.Instance.UpdateModelState(showModelId);
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Player_WakeUp,"角色召唤", ModelData.Instance.GetName(showModelId) + "_" + showModelId.ToString());
	}

	private void GiftBoxCallBack()
	{
		PlayerData.Instance.ReduceItemNum(upgradeType, upgradeCount);
		SetPlayerData();
	}

	private void GetPlayerPayCallBack(string result)
	{
		// Only the exact result Success proceeds; any other string leaves the model state
		// unchanged and the box open.
		if (result.CompareTo("Success")!=0)
		{
			return;
		}
		SetPlayerData();
		// Paid unlocks send a purchase event on top of the wake-up event from SetPlayerData.
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_OneKeyWakeUp,"一键召唤", ModelData.Instance.GetName(showModelId) + "_" + showModelId.ToString());
	}

	public override void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
}
