/*
 * Runs a modal gift-pack purchase dialog: it shows one gift's reward, sends the purchase, and on
 * success grants the rewards and reports the purchase. Show(GiftType, ...) records the gift,
 * callback and pause handling, fills the content and buttons, then calls the parameterless Show.
 * That Show saves the previous dialog type and event layer, and Hide restores them. When pay mode
 * is on and the matching pack is not active, a short tip panel is shown instead and hides itself
 * after one second. The reward arrays filled while showing are read again by the payment callback.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PayBuild;

public class GameGiftBox : MonoBehaviour
{
	public static GameGiftBox Instance;
	
	public EasyFontTextMesh TitleText;
	public EasyFontTextMesh TipText;
	public EasyFontTextMesh PayBtText;
	public Transform ItemContainer;
	public GameObject ContentMode;
	public GameObject TipMode;
	public EasyFontTextMesh TipModeText;
	public GameObject BuyBtn;
	public GameObject CancelBtn;
	public GameObject CloseBtn;
	public tk2dSprite CloseSprite;
	
	public delegate void GameGiftBoxCallBackHandler();
	
	/// <summary>
	/// Called after a successful purchase, once the rewards have been granted.
	/// </summary>
	private event GameGiftBoxCallBackHandler GameGiftBoxCallBackEvent;
	
	/// <summary>
	/// Saved by Show and put back by Hide. Calling Show twice without a Hide in between overwrites
	/// these values.
	/// </summary>
	private GameDialogType preBoxType;
	private GameEventLayer preGameEventLayer;
	
	private float playTime = 0.4f;
	/// <summary>
	/// In low quality the box slides in from this offset. Hide always slides out to its negation,
	/// (0, -1000, 0).
	/// </summary>
	private Vector3 hidePos = new Vector3(0, 1000, 0);
	
	private int payId;
	private GiftType giftType;
	/// <summary>
	/// True when this dialog paused the game itself, so Hide or the tip panel must unpause it.
	/// </summary>
	private bool resumeGame;
	
	private int[] rewardIdArr;
	private int[] rewardCountArr;
	private string[] iconNameArr;
	
	public void Show()
	{
		ContentMode.SetActive(true);
		TipMode.SetActive(false);
		
		gameObject.SetActive(true);
		// Kills running tweens without completing them, so the OnComplete of a Hide still in
		// progress cannot deactivate the box after it reappears.
		DOTween.Kill(transform, false);
		
		preBoxType=GameBackClickManage.Instance.PreType;
		preGameEventLayer=MonoSingletonBase<GameEventLayerController>.Instance.curGameEventLayer;
		GameBackClickManage.Instance.PreType=GameBackClickManage.Instance.CurType;
		GameBackClickManage.Instance.CurType=GameDialogType.GameGiftBox;
		
		payId=GiftData.Instance.GetPayId((int)giftType);
		// With pay mode on, these texts are set by PayVersionSetting, which runs before this
		// method. Skipping them here keeps those texts.
		if(!SingletonBase<PlayerData>.Instance.GetPayVersionEnable())
		{
			TipText.text=PayTipsData.Instance.GetTipText(payId);
			PayBtText.text=PayTipsData.Instance.GetBuyText(payId);
		}
		
		if(QualitySetting.IsHighQuality)
		{
			transform.localScale=Vector3.zero;
			transform.localPosition=Vector3.zero;
			transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.localScale=Vector3.one;
			transform.localPosition=hidePos;
			transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
		}
		
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GameGiftBox, 0);
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.ForthDialog);
	}
	
	public void Hide()
	{
		if(resumeGame)
		{
			// Unpauses only if this dialog did the pausing, so a game that was already paused
			// stays paused.
			MonoSingletonBase<GameData>.Instance.IsPause=false;
		}		
		
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(preGameEventLayer);
		
		GameBackClickManage.Instance.CurType=GameBackClickManage.Instance.PreType;
		GameBackClickManage.Instance.PreType=preBoxType;
		BlackBGController.Instance.ShowBlackBG(GameBackClickManage.Instance.CurType, 0);
		DOTween.Kill(transform, false);
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
	}
	
	public void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		Hide();
	}

	public void Init()
	{
		// Must run before anything uses Instance.
		Instance=this;
	}
	
	private void HideCallBack()
	{
		gameObject.SetActive(false);
	}
	
	public void Show(GiftType giftType, GameGiftBoxCallBackHandler CallBackEvent, bool? resumeGame = null)
	{
		this.giftType=giftType;
		this.GameGiftBoxCallBackEvent=CallBackEvent;
		// A null argument defaults to "not currently paused". For example, if IsPause is false,
		// resumeGame becomes true, the game is paused now, and Hide resumes it.
		this.resumeGame=resumeGame ?? !MonoSingletonBase<GameData>.Instance.IsPause;
		
		if(this.resumeGame)
		{
			TipModeText.gameObject.layer=13;
			MonoSingletonBase<GameData>.Instance.IsPause=true;
		}
		else
		{
			TipModeText.gameObject.layer=15;
		}
		
		if(SingletonBase<PlayerData>.Instance.GetPayVersionEnable())
		{
			if(giftType==GiftType.CoinGift && 
				!SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.GoldenGiftBag))
			{
				// Returns before the parameterless Show, so the dialog type and event layer are
				// never changed and Hide is not needed. The tip panel deactivates itself.
				ShowTipMode(PayJsonType.GoldenGiftBag);
				return;
			}
			else if(giftType==GiftType.JewelGift && 
				!SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.JewelGiftBag))
			{
				ShowTipMode(PayJsonType.JewelGiftBag);
				return;
			}
		}
		
		TitleText.text=GiftData.Instance.GetName((int)giftType);
		// These arrays are kept for GetGiftPayCallBack, which grants every entry, even though only
		// the first item is displayed.
		rewardIdArr=GiftData.Instance.GetRewardIdArr((int)giftType);
		rewardCountArr=GiftData.Instance.GetRewardCountArr((int)giftType);
		iconNameArr=GiftData.Instance.GetIconNameArr((int)giftType);
		
		switch (giftType)
		{
			case GiftType.StrengthGift:
			case GiftType.CoinGift:
			case GiftType.JewelGift:
				// Only reward index 0 is laid out. The arrays must have at least one element and
				// ItemContainer must have a child named GiftItem0.
				int itemCount=1;
				for(int i=0;i<itemCount;i++)
				{
					PlayerData.ItemType itemType=RewardData.Instance.GetItemType(rewardIdArr[i]);
					string iconName=iconNameArr[i];
					int count=rewardCountArr[i];
					ItemContainer.FindChild("GiftItem"+i).GetComponent<GiftItemData>().Init(itemType, iconName, count);
				}
				
				SetBoxSize(itemCount);
				break;
		}
		
		switch (giftType)
		{
			case GiftType.CoinGift:
				PayVersionSetting(PayJsonType.GoldenGiftBag, PayItemType.CoinGift);
				break;
			case GiftType.JewelGift:
				PayVersionSetting(PayJsonType.JewelGiftBag, PayItemType.JewelGift);
				break;
			case GiftType.StrengthGift:
				PayVersionSetting(PayJsonType.PowerGift, PayItemType.StrengthGift);
				break;
		}
		
		Show();
	}
	
	private void SetBoxSize(int itemCount)
	{
		float startX=0;
		float dis=80;
		// Centres the items at a spacing of dis, where startX = -dis*(n-1)/2. For 3 items the x
		// positions are -80, 0 and 80. A count outside 1–4 leaves startX at 0.
		switch (itemCount)
		{
			case 1:
				startX=0;
				break;
				
			case 2:
				startX=-dis*0.5f;
				break;
				
			case 3:
				startX=-dis;
				break;
				
			case 4:
				startX=-dis*1.5f;
				break;
		}
		
		Transform item;
		for (int i=0; i<itemCount; i++)
		{
			item=ItemContainer.FindChild("GiftItem"+i);
			item.gameObject.SetActive(true);
			item.localPosition=new Vector3(startX+i*dis, 0, 0);
		}
	}
	
	private void ShowTipMode(PayJsonType payType)
	{
		ContentMode.SetActive(false);
		TipMode.SetActive(true);
		
		gameObject.SetActive(true);
		transform.localScale=Vector3.one;
		transform.localPosition=Vector3.zero;
		
		if(payType==PayJsonType.GoldenGiftBag)
		{
			TipModeText.text="金币不足";
		}
		else
		{
			TipModeText.text="钻石不足";
		}
		
		// The dialog body never opens in this mode, so a pause set by the caller's Show is
		// released right away.
		if(resumeGame)
		{
			MonoSingletonBase<GameData>.Instance.IsPause=false;
		}
		
		TipMode.transform.localScale=Vector3.zero;
		DOTween.Kill(TipMode.transform, false);
		TipMode.transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		
		// Started by name, so StopCoroutine("HideTipMode") can cancel it.
		StartCoroutine("HideTipMode");
	}
	
	private IEnumerator HideTipMode()
	{
		// The tip stays fully visible for one second before it shrinks.
		yield return new WaitForSeconds(1);
		
		DOTween.Kill(TipMode.transform, false);
		TipMode.transform.DOScale(Vector3.zero, playTime).SetEase(Ease.OutElastic).OnComplete(HideTipModeCallBack);;
	}
	
	private void HideTipModeCallBack()
	{
		gameObject.SetActive(false);
	}
	
	private void PayVersionSetting(PayJsonType payJsonType, PayItemType payItemType)
	{
		if(SingletonBase<PlayerData>.Instance.GetPayVersionEnable() && 
			SingletonBase<PayJsonData>.Instance.GetIsActivedState(payJsonType))
		{
			PayJsonDataHelperMethod.SetHintText(payJsonType, TipText);
			PayJsonDataHelperMethod.SetCloseBtnSprite(payJsonType, CloseSprite);
			
			// Invariant culture makes a cost string such as "6.00" parse as 6 under any device
			// locale. A non-numeric string makes float.Parse throw.
			float cost=float.Parse(PayTipsData.Instance.GetCost(payItemType), System.Globalization.CultureInfo.InvariantCulture);
			PayBtText.text=SingletonBase<PayJsonData>.Instance.GetButtonText(payJsonType, cost);
		}
		
		// Two-button layout: Buy and Cancel sit side by side and Close is hidden. The other branch
		// centres Buy with an enlarged hit box shifted up 100 and shows Close instead.
		if(PlatformSetting.Instance.ShowCancelBtn)
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(true);
			CloseBtn.SetActive(false);
			
			//set btn size
			BuyBtn.transform.localPosition=new Vector3(100, -160, 0);
			CancelBtn.transform.localPosition=new Vector3(-100, -160, 0);
			BuyBtn.GetComponent<BoxCollider>().size=new Vector3(200, 80, 0);
			BuyBtn.GetComponent<BoxCollider>().center=Vector3.zero;
		}
		else
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(false);
			CloseBtn.SetActive(true);
			
			//set btn size
			BuyBtn.transform.localPosition=new Vector3(0, -160, 0);
			BuyBtn.GetComponent<BoxCollider>().size=new Vector3(400, 300, 0);
			BuyBtn.GetComponent<BoxCollider>().center=new Vector3(0, 100, 0);
		}
	}
	
	#region BtnOnClick

	private void GetBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		
		//购买
		PayBuildPayManage.Instance.Pay(payId, GetGiftPayCallBack);
	}
	
	private void CloseBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
		Hide();
	}

	#region PayCallBack

	private void GetGiftPayCallBack(string result)
	{
		// Any result other than exactly "Success" leaves the dialog open and grants nothing.
		if(result.CompareTo("Success")!=0)
		{
			return;
		}
		
		// The dialog is hidden before granting, so the previous event layer and pause state are
		// restored before the caller's callback runs.
		Hide();
		
		for(int i=0;i<rewardIdArr.Length;i++)
		{
			SingletonBase<PlayerData>.Instance.AddItemNum(RewardData.Instance.GetItemType(rewardIdArr[i]), rewardCountArr[i]);
		}
		
		switch (giftType)
		{
			case GiftType.CoinGift:
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_CoinGift, new string[]{
					"选择关卡", "Level_"+SingletonBase<PlayerData>.Instance.GetSelectedLevel()});
				break;
			case GiftType.JewelGift:
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_JewelGift, new string[]{
					"选择关卡", "Level_"+SingletonBase<PlayerData>.Instance.GetSelectedLevel()});
				break;
			case GiftType.StrengthGift:
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_StrengthGift, new string[]{
					"选择关卡", "Level_"+SingletonBase<PlayerData>.Instance.GetSelectedLevel()});
				break;
		}
		
		// The handler is replaced on every Show, so only the most recent caller is notified.
		if(GameGiftBoxCallBackEvent!=null)
		{
			GameGiftBoxCallBackEvent();
		}
	}

	#endregion
	#endregion
}
