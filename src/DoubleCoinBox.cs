/*
 * Runs the double-coin purchase box. Show sets the pay texts and button layout, then scales or
 * slides the box in depending on quality, and Hide slides it out and deactivates it on completion.
 * Buy and restore both pass PayCallBack to the pay manager. On "Success" the box hides, permanent
 * coin multiplying is set in player data, and the duplicate-box and shop displays are refreshed.
 * Instance is set only in Init.
 */
using UnityEngine;
using DG.Tweening;

public class DoubleCoinBox : UIBoxBase
{
	[HideInInspector]
	public static DoubleCoinBox Instance;
	
	public EasyFontTextMesh TipText;
	public EasyFontTextMesh BuyText;
	
	public GameObject BuyBtn;
	public GameObject CancelBtn;
	public GameObject ReBuyBtn;
	public GameObject CloseBtn;
    public tk2dSprite CloseSprte;
	
    float playTime = 0.4f;
	
	Vector3 hidePos = new Vector3(0, 1000, 0);

    public override void Init()
    {
        Instance = this;
    }
	
	public override void Show()
	{
		PayVersionSetting();
        this.gameObject.SetActive(true);

        // Stopping tweens without completing them keeps an unfinished Hide from deactivating the
        // box through HideCallBack.
        DOTween.Kill(transform, false);
		
		if(QualitySetting.IsHighQuality)
		{
	        transform.localScale = Vector3.zero;
			transform.localPosition = Vector3.zero;
	        transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
        }
		else
		{
			transform.localScale = Vector3.one;
			transform.localPosition = hidePos;
			transform.DOLocalMove(Vector3.zero, playTime, false).SetEase(Ease.OutBack);
		}
		
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.DoubleCoinBox, 0f, 0.5f);		
	}
	
	void PayVersionSetting()
	{
		// Here the configurable texts depend only on the pay version flag, with no per-item active
		// check.
		if(PlayerData.Instance.GetPayVersionEnable())
		{
			PayJsonDataHelperMethod.SetHintText(PayJsonType.DoubleCoin, TipText);
			PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.DoubleCoin, CloseSprte);
			// The invariant culture keeps a decimal point parsing the same on every locale. A cost
			// that is not a number throws here.
			float cost = float.Parse(PayTipsData.Instance.GetCost(PayItemType.DoubleCoin), System.Globalization.CultureInfo.InvariantCulture);
			BuyText.text = PayJsonData.Instance.GetButtonText(PayJsonType.DoubleCoin, cost);
		}
		else
		{
			TipText.text = PayTipsData.Instance.GetTipText((int)PayItemType.DoubleCoin);
			BuyText.text = PayTipsData.Instance.GetBuyText((int)PayItemType.DoubleCoin);
		}
		
		if(PlatformSetting.Instance.ShowCancelBtn)
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(true);
			CloseBtn.SetActive(false);
			
			BuyBtn.transform.localPosition = new Vector3(100, -200, 0);
	        CancelBtn.transform.localPosition = new Vector3(-100, -200, 0);
			
	        BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200, 80, 0); 
	        BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
		}
		else
		{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(false);
			CloseBtn.SetActive(true);
			
			BuyBtn.transform.localPosition = new Vector3(0, -200, 0);
			
	        // Without a cancel button, the buy collider is enlarged to 400 by 300 and raised 100,
	        // so taps above the button count too.
	        BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0); 
	        BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);
		}
	}
	
	
	public override void Hide()
	{		
        // This overwrites the field, so every later Show also animates over 0.3 seconds instead of
        // 0.4.
        playTime = 0.3f;
        DOTween.Kill(transform, false);
		transform.DOLocalMove(-hidePos, playTime, false).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.DoubleCoinBox, 0f);
        UIController.Instance.Hide(UIBoxType.DoubleCoinBox);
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

    void CloseButtonOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    void SureBtnOnclick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        // The same callback also serves the restore path below.
        PayBuild.PayBuildPayManage.Instance.Pay(4, PayCallBack);
    }
	
	void ReBuyBtnOnclick()
	{
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		
		PayBuild.PayBuildPayManage.Instance.Restore(4, PayCallBack);
	}

    void PayCallBack(string result)
    {
        // Any result other than exactly "Success" is only logged, and the box stays open.
        if (result.CompareTo("Success") == 0)
        {
            Hide();
            PlayerData.Instance.SetForeverMultipleCoin();

				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_DoubleCoin, new string[]{"选择关卡", "Level_" + 
                PlayerData.Instance.GetSelectedLevel()});
				
            // These displays are refreshed after the flag is set, so both pick up the change.
            DuplicateBoxManage.Instance.SetDoubleCoinText();
            ShopManage.Instance.SetDoubleCoinData();
        }
        else
        {
            Debug.Log("Fail");
        }
    }
}
