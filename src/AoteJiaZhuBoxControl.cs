/*
 * Builds and runs the pop-up that offers the Aote family pack. Init creates five character slots
 * from a prefab, Show refreshes the pay texts and button layout and then animates the box in, and
 * Hide slides it out and deactivates it when the tween completes. The buy and restore handlers
 * pass the same callback to the pay manager; on "Success" it hides the box and grants each of
 * models 1 to 5 that the player does not already own. The static Instance is set in Init, so it
 * can be used only after Init has run.
 */
using System;
using UnityEngine;
using PayBuild;
using Object = UnityEngine.Object;
using DG.Tweening;

public class AoteJiaZhuBoxControl : UIBoxBase
{
	[HideInInspector]
	public static AoteJiaZhuBoxControl Instance;
	
	public Transform AotemanContainer;
	public GameObject AndroidPlayerBg;
	public GameObject IOSPlayerBg;
	public ParticleSystem KuiZengPS;
	
	public EasyFontTextMesh TipText;
	public EasyFontTextMesh PayBtText;
	public EasyFontTextMesh TitleText;
	public GameObject BuyBtn;
	public GameObject CancelBtn;
	public GameObject ReBuyBtn;
	public GameObject CloseBtn;
	public tk2dSprite closeSprite;
	
	UnityEngine.Object AotemanItemObj;
	Transform AotemanItemTran;
	
	/// <summary>
	/// Slot layout: two slots on the top row sit centred between three on the bottom row.
	/// InitAotemanItem shows the resulting x values.
	/// </summary>
	Vector3 FirstItemPos = new Vector3(-109f,0,0);
	float ItemWidth = 109f;
	
	float playTime = 0.4f;
	
	/// <summary>
	/// A low-quality Show slides in from this offset, and Hide slides out to its negation, below
	/// the screen.
	/// </summary>
	Vector3 hidePos = new Vector3(0, 800, 0);
	
	
    public override void Init()
	{
		Instance = this;
		InitAotemanItem();
        TitleText.text = PayTipsData.Instance.GetName((int)PayItemType.PlayerGift);
	}
	
	public override void Show()
	{
		PayVersionSetting();
        this.gameObject.SetActive(true);
		// Tweens are killed without completing, so a Hide still in flight never reaches
		// HideCallBack and cannot deactivate the box just shown.
		DOTween.Kill(transform, false);
		
		if(QualitySetting.IsHighQuality)
		{
			KuiZengPS.gameObject.SetActive(true);
			KuiZengPS.Play();
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
        	transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			KuiZengPS.gameObject.SetActive(false);
			transform.localScale = Vector3.one;
			transform.localPosition = hidePos;
			transform.DOLocalMove(Vector3.zero, playTime, false).SetEase(Ease.OutBack);
		}
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.AoteJiazhuBox, 0f, 0.5f);
		
		AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterDisplay);
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CharacterGift);
	}
	
	public override void Hide()
	{	
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.AoteJiazhuBox, 0f);
		UIController.Instance.Hide(UIBoxType.AoteJiazhuBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
		
        DOTween.Kill(transform, false);
		transform.DOLocalMove(-hidePos, playTime, false).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
		
		AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterGift);
	}

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    void HideCallBack()
    {
		AudioManger.Instance.StopSound(AudioManger.SoundName.FireWorkLoop);
        AudioManger.Instance.UnPauseMusic();
        this.gameObject.SetActive(false);
    }
	
	void PayVersionSetting()
	{
		// The configurable pay texts are used only when the pay version is enabled and the family
		// entry is active. Otherwise the fixed tip texts apply.
		if(PlayerData.Instance.GetPayVersionEnable()
			&& PayJsonData.Instance.GetIsActivedState(PayJsonType.AoteFamily))
		{
			PayJsonDataHelperMethod.SetHintText(PayJsonType.AoteFamily, TipText);
			PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.AoteFamily, closeSprite);
			// The invariant culture makes a decimal point parse the same on any device locale. A
			// cost string that is not a number throws FormatException here.
			float cost = float.Parse(PayTipsData.Instance.GetCost(PayItemType.PlayerGift), System.Globalization.CultureInfo.InvariantCulture);
			PayBtText.text = PayJsonData.Instance.GetButtonText(PayJsonType.AoteFamily, cost);
		}
		else
		{
			TipText.text = PayTipsData.Instance.GetTipText((int)PayItemType.PlayerGift);
	        PayBtText.text = PayTipsData.Instance.GetBuyText((int)PayItemType.PlayerGift);
		}
		
		if(PlatformSetting.Instance.ShowCancelBtn)
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(true);
			CloseBtn.SetActive(false);
			
			BuyBtn.transform.localPosition = new Vector3(100, -340, 0);
	        CancelBtn.transform.localPosition = new Vector3(-100, -340, 0);
			
	        BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200, 80, 0); 
	        BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;			
		}
		else
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(false);
			CloseBtn.SetActive(true);
			
			BuyBtn.transform.localPosition = new Vector3(0, -340, 0);
			
	        // With no cancel button, the buy collider grows to 400 by 300 and is shifted up 100,
	        // so taps above the button also count as buying.
	        BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0); 
	        BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);	
		}
			
	}
	
	void InitAotemanItem()
	{
		if(AotemanItemObj == null)
		{
			AotemanItemObj = Resources.Load("UIScene/AoteJiazhuItem");
		}
		
		AndroidPlayerBg.SetActive(true);
        IOSPlayerBg.SetActive(false);
		
		// Top row: x = -109 + 54.5 + 109*(i-1), giving -54.5 and 54.5 at y 0. Bottom row: x = -109
		// + 109*(i-3), giving -109, 0 and 109 at y -94.
		for(int i = 1;i <= 5;i++)
		{
			AotemanItemTran = ((GameObject)(Object.Instantiate(AotemanItemObj))).transform;
			AotemanItemTran.name = "Aoteman" + i;
	        AotemanItemTran.parent = AotemanContainer;
			if(i <= 2)
			{
				AotemanItemTran.localPosition = new Vector3(FirstItemPos.x + ItemWidth / 2 + ItemWidth * (i - 1), 0, 0);
			}
			else
			{
				AotemanItemTran.localPosition = new Vector3(FirstItemPos.x + ItemWidth * (i - 3), -94, 0);
			}
			AotemanItemTran.GetComponent<AoteJiazhuItem>().Init(i);
			AotemanItemTran.GetComponent<AoteJiazhuItem>().SetTextActive(false);
		}
	}
	
	/// 购买奥特曼家族包购买成功回调
    void BuyAoteJiazhuCallBack(string result)
    {
        int count = 5;
		
		count = 5;
		
        int[] modelState = PlayerData.Instance.GetModelState();
        // The same callback serves both purchase and restore. Any result other than the exact
        // string "Success" is only logged.
        if (result.CompareTo("Success") == 0)
        {
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
            Hide();
            PlayerData.Instance.SetShowPlayerGiftState(true);

            ModelBox.Instance.ShowGiftContent();

            // Model state codes are the model id times 100 plus a digit, so integer division by
            // 100 recovers the id: a state of 302 marks model 3 as owned. Each of models 1 to 5
            // with no such entry is added as id*100+1, for example 401 for model 4.
            for (int i = 1; i <= count; i++)
            {
                bool temp = false;
                for (int j = 0; j < modelState.Length; j++)
                {
                    if ((modelState[j] / 100) == i)
                    {
                        temp = true;
                    }
                }

                if (!temp)
                {
                    PlayerData.Instance.UpdateModelState(i * 100 + 1);
                }
            }

            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_PlayerGift, new string[]{"选择关卡", "Level_" + 
                PlayerData.Instance.GetSelectedLevel()});
        }
        else
        {
            Debug.Log("buy aotejiazhu fail");
        }
    }

    void CloseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    void BuyBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        PayBuildPayManage.Instance.Pay(3, BuyAoteJiazhuCallBack);
    }

    void ReBuyBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        PayBuildPayManage.Instance.Restore(3, BuyAoteJiazhuCallBack);
    }
}
