/*
 * Runs the gift-pack purchase dialog. Show(GiftType, callback) reads the pack's title, rewards and
 * icons from GiftData; for HappyPlayGift it parses them from PayJsonData instead. It then fills up
 * to four GiftItem slots, sizes the frame, applies pay-version styling and the button layout, and
 * hands off to UIController. The parameterless Show override plays the entrance tween and records
 * the previous box and event layer, which Hide restores. Buy and restore clicks go to
 * PayBuildPayManage. On "Success", GetGiftPayCallBack hides the box, grants the rewards, records
 * pack state, sends an analytics event and calls the caller's callback.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

//=====================================================================
//=====================        礼包界面        =========================
//=====================================================================
public class GiftBox : UIBoxBase
{
    /// <summary>
    /// The callback is stored per Show call and fired only after a successful purchase or restore.
    /// </summary>
    public delegate void GiftBoxCallBackHandler();
    private event GiftBoxCallBackHandler GiftBoxCallBackEvent;
    /// <summary>
    /// Assigned in Init; other code reaches the dialog through this static.
    /// </summary>
    public static GiftBox Instance;
    public EasyFontTextMesh TitleText;//标题
    public tk2dSlicedSprite GreenBg;//绿色背景图
    public tk2dSlicedSprite BrownBg;//棕色背景图
    public tk2dSlicedSprite YellowBg;//黄色背景图
    public EasyFontTextMesh TipText;//提示文本
    public EasyFontTextMesh PayBtText;//购买按钮文本 (购买确认按钮固定)    

    public GameObject ContentMode;//显示模式
    public GameObject TipMode;//提示模式
    public EasyFontTextMesh TipModeText;//提示文本

    public GameObject BuyBtn;//确认按钮
    public GameObject CancelBtn;//取消按钮
    public GameObject ReBuyBtn;//重购按钮
    public GameObject CloseBtn;//关闭按钮
    public tk2dSprite CloseSprite;

    public Transform ItemContainer;//物品容器

    private float playTime = 0.4f;//动画播放时间
    /// <summary>
    /// Low quality slides in from this point; Hide slides out to its negation.
    /// </summary>
    private Vector3 hidePos = new Vector3(0, 1000, 0);//隐藏位置

    /// <summary>
    /// Set by Show(GiftType,…) and read by Show() to find payId, then by the purchase callback to
    /// choose follow-up actions.
    /// </summary>
    private GiftType giftType;

    private UIEventLayer preUIEventLayer;

    private int payId;
    /// <summary>
    /// rewardIdArr and rewardCountArr are parallel arrays, and a successful purchase grants them
    /// index by index.
    /// </summary>
    private int[] rewardIdArr;
    private int[] rewardCountArr;
    private string[] iconNameArr;

    public override void Show()
    {
        ContentMode.SetActive(true);        
        TipMode.SetActive(false);
        gameObject.SetActive(true);

        // Killing running tweens keeps a pending slide-out from finishing and deactivating the
        // object after it is reopened.
        DOTween.Kill(transform);


        // payId comes from giftType, so Show(GiftType,…) must have stored the type first.
        payId = GiftData.Instance.GetPayId((int)giftType);

        // In pay-version mode these texts are set by PayVersionSetting instead.
        if (!SingletonBase<PlayerData>.Instance.GetPayVersionEnable())
        {
            PayBtText.text = PayTipsData.Instance.GetBuyText(payId);
            TipText.text = PayTipsData.Instance.GetTipText(payId);
        }
      
        // High quality scales up from zero at the centre with an elastic ease. Otherwise the box
        // starts 1000 units up and slides to the centre.
        if (QualitySetting.IsHighQuality)
        {
            transform.localScale = Vector3.zero;
            transform.localPosition = Vector3.zero;
            transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
        }
        else
        {
            transform.localScale = Vector3.one;
            transform.localPosition = hidePos;
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
        }


        // The box and event layer current at open time are saved so Hide can put them back.
        preBoxType = UIController.Instance.curBoxType;
        preUIEventLayer = UIEventLayerController.Instance.curUIEventLayer;


        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.GiftBox,0,0.5f);
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        // Slides to (0,-1000,0) and deactivates the object only when that tween completes.
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);

        UIBlackBGController.Instance.ShowBlackBG(preBoxType, 0, 0.5f);

        UIController.Instance.Hide(UIBoxType.GiftBox);

        UIEventLayerController.Instance.SetEventLayer(preUIEventLayer);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }


    public override void Init()
    {
        Instance = this;
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }


    //=====================================================================
    //=====================             Show           ====================
    //=====================================================================
    public void Show(GiftType giftType, GiftBoxCallBackHandler CallBackEvent = null)
    {

        //马甲包 礼包展示逻辑
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable())
        {
            // In pay-version mode, an inactive coin or jewel pack never opens the dialog. A tip
            // popup shows instead, and the stored type, callback and rewards stay as the previous
            // call left them.
            if (giftType == GiftType.CoinGift && SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.GoldenGiftBag) == false)
            {
                ShowTipMode(PayJsonType.GoldenGiftBag);
                return;
            }
            else if (giftType == GiftType.JewelGift && SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.JewelGiftBag) == false)
            {
                ShowTipMode(PayJsonType.JewelGiftBag);
                return;
            }
        }


        // The new-player pack plays its own sound inside the switch.
        if (giftType != GiftType.NewPlayerGift)
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Blink);
        }


        // The callback is replaced on every call, including with null.
        this.giftType = giftType;
        this.GiftBoxCallBackEvent = CallBackEvent;

        TitleText.text = GiftData.Instance.GetName((int)giftType);
        rewardIdArr = GiftData.Instance.GetRewardIdArr((int)giftType);
        rewardCountArr = GiftData.Instance.GetRewardCountArr((int)giftType);
        iconNameArr = GiftData.Instance.GetIconNameArr((int)giftType);

        // Each case fills slots from GiftItem0, calls SetBoxSize with the item count, then calls
        // PayVersionSetting with its matching pay types. A type with no case skips all three.
        switch (giftType)
        {
            case GiftType.CoinGift:

                // Single-item packs use only element 0 of each array.
                PlayerData.ItemType coinItemType = RewardData.Instance.GetItemType(rewardIdArr[0]);
                string coinIconName = iconNameArr[0];
                int coinItemCount = rewardCountArr[0];
                ItemContainer.FindChild("GiftItem" + 0).GetComponent<GiftItemData>().Init(coinItemType, coinIconName, coinItemCount);

                SetBoxSize(1);

                PayVersionSetting(PayJsonType.GoldenGiftBag, PayItemType.CoinGift);

                break;

            case GiftType.JewelGift:

                PlayerData.ItemType jewelItemType = RewardData.Instance.GetItemType(rewardIdArr[0]);
                string jewelIconName = iconNameArr[0];
                int jewelItemCount = rewardCountArr[0];
                ItemContainer.FindChild("GiftItem" + 0).GetComponent<GiftItemData>().Init(jewelItemType, jewelIconName, jewelItemCount);

                SetBoxSize(1);

                PayVersionSetting(PayJsonType.JewelGiftBag, PayItemType.JewelGift);

                break;

            case GiftType.NewPlayerGift:

                AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterDisplay);
                AudioManger.Instance.PlaySound(AudioManger.SoundName.NewPlayerGift);

                // Slots are found by name, so a GiftItem child must exist for every reward;
                // SetBoxSize lays out one to four.
                for (int i = 0; i < rewardIdArr.Length; i++)
                {
                    PlayerData.ItemType newPlayerItemType = RewardData.Instance.GetItemType(rewardIdArr[i]);
                    string newPlayerIconName = iconNameArr[i];
                    int newPlayerItemCount = rewardCountArr[i];
                    ItemContainer.FindChild("GiftItem" + i).GetComponent<GiftItemData>().Init(newPlayerItemType, newPlayerIconName, newPlayerItemCount);
                }

                SetBoxSize(rewardIdArr.Length);

                PayVersionSetting(PayJsonType.NewPlayerGiftBag, PayItemType.NewPlayerGift);  
     
                break;


            case GiftType.StrengthGift:

                PlayerData.ItemType strengthItemType = RewardData.Instance.GetItemType(rewardIdArr[0]);
                string strengthIconName = iconNameArr[0];
                int strengthItemCount = rewardCountArr[0];
                ItemContainer.FindChild("GiftItem" + 0).GetComponent<GiftItemData>().Init(strengthItemType, strengthIconName, strengthItemCount);

                SetBoxSize(1);

                PayVersionSetting(PayJsonType.PowerGift, PayItemType.StrengthGift);
                break;


            case GiftType.HappyPlayGift:


                // Content is a '|'-separated list of 'icon*rewardId*count' entries. For example,
                // 'a*3*10|b*5*2' fills two slots: reward 3 ×10 and reward 5 ×2. A non-numeric id
                // or count makes int.Parse throw.
                string giftContentStr = SingletonBase<PayJsonData>.Instance.GetContent(PayJsonType.ChangwanGift);
                string[] items = ConvertTool.StringToAnyTypeArray<string>(giftContentStr, '|');

                System.Collections.Generic.List<int> rewardIdList = new System.Collections.Generic.List<int>();
                System.Collections.Generic.List<int> rewardCountList = new System.Collections.Generic.List<int>();

                for (int k = 0; k < items.Length; k++)
                {
                    string[] itemArr = ConvertTool.StringToAnyTypeArray<string>(items[k], '*');
                    int itemId = int.Parse(itemArr[1]);
                    PlayerData.ItemType itemType = RewardData.Instance.GetItemType(itemId);
                    string itemIconName = itemArr[0];
                    int itemCount = int.Parse(itemArr[2]);

                    rewardIdList.Add(itemId);
                    rewardCountList.Add(itemCount);


                    ItemContainer.FindChild("GiftItem" + k).GetComponent<GiftItemData>().Init(itemType, itemIconName, itemCount);
                }

                SetBoxSize(rewardIdList.Count);

                // The parsed lists replace the GiftData arrays, so a purchase grants what was
                // displayed.
                this.rewardIdArr = rewardIdList.ToArray();
                this.rewardCountArr = rewardCountList.ToArray();

                PayVersionSetting(PayJsonType.ChangwanGift, PayItemType.HappyPlayGift);
                break;
        }


        UIController.Instance.Show(UIBoxType.GiftBox);
    }

    /// <summary>
    /// Shows only the tip panel, centred at full scale, with an elastic pop-in. No payId, callback
    /// or background is set.
    /// </summary>
    void ShowTipMode(PayJsonType payType)
    {
        ContentMode.SetActive(false);
        TipMode.SetActive(true);
        gameObject.SetActive(true);

        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;

        if (payType == PayJsonType.GoldenGiftBag)
        {
            TipModeText.text = "金币不足";
        }
        else
        {
            // JewelGiftBag is the only other value passed here.
            TipModeText.text = "钻石不足";
        }


        TipMode.transform.localScale = Vector3.zero;
        DOTween.Kill(TipMode.transform);
        TipMode.transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);

        StartCoroutine("HideTipMode");
    }


    IEnumerator HideTipMode()
    {
        yield return new WaitForSeconds(1);

        DOTween.Kill(TipMode.transform);
        // After a one-second hold, the panel shrinks and then the whole object is deactivated.
        TipMode.transform.DOScale(Vector3.zero, playTime).SetEase(Ease.OutElastic).OnComplete(HideTipModeCallBack);
    }


    void HideTipModeCallBack()
    {
        gameObject.SetActive(false);
    }


    //马甲包设置
    void PayVersionSetting(PayJsonType payJsonType, PayItemType payItemType)
    {
        //马甲包设置
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable())
        {
            //设置元素状态

            TipText.text = SingletonBase<PayJsonData>.Instance.GetHintText(payJsonType);

            // Using the same top and bottom colour gives the hint text a flat colour.
            TipText.FontColorTop = SingletonBase<PayJsonData>.Instance.GetHintTextColor(payJsonType);
            TipText.FontColorBottom = SingletonBase<PayJsonData>.Instance.GetHintTextColor(payJsonType);

            // Shadow and outline colours change only if those effects are enabled on the text.
            if (TipText.EnableShadow)
            {
                TipText.ShadowColor = SingletonBase<PayJsonData>.Instance.GetHintTextShadowColor(payJsonType);
            }

            if (TipText.EnableOutline)
            {
                TipText.OutlineColor = SingletonBase<PayJsonData>.Instance.GetHintTextOutlineColor(payJsonType);
            }

            // The cost is parsed with invariant culture, so "6.00" reads as 6 on any device
            // locale. A non-numeric cost throws FormatException.
            float realItemPrice = float.Parse(PayTipsData.Instance.GetCost(payItemType), System.Globalization.CultureInfo.InvariantCulture);
            PayBtText.text = SingletonBase<PayJsonData>.Instance.GetButtonText(payJsonType, realItemPrice);

            CloseSprite.SetSprite(SingletonBase<PayJsonData>.Instance.GetCloseBtSprite(payJsonType));

            CloseSprite.scale = SingletonBase<PayJsonData>.Instance.GetCloseBtScale(payJsonType);
        }



        //未知原因导致按钮是重置状态 我们重新显示
        if (PlatformSetting.Instance.ShowCancelBtn)
        {
            // Two-button layout: buy at x=100 and cancel at x=-100. The buy hit box is 200×80,
            // centred on the button.
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(true);
            CloseBtn.SetActive(false);
            BuyBtn.transform.localPosition = new Vector3(100f, -160, 0);
            CancelBtn.transform.localPosition = new Vector3(-100, -160, 0);
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200, 80, 0);
            BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
        }
        else
        {

            // One-button layout: buy is centred and the close button replaces cancel. The buy hit
            // box is 400×300 and shifted up 100, so it spans from 50 below to 250 above the button
            // centre.
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(false);
            CloseBtn.SetActive(true);
            BuyBtn.transform.localPosition = new Vector3(0, -160, 0);
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0);
            BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0f, 100, 0);
        }
    }


    //=====================================================================
    //=====================            BtnClick        ====================
    //=====================================================================
    void GetBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // payId comes from the last Show(), and the result goes to GetGiftPayCallBack.
        PayBuild.PayBuildPayManage.Instance.Pay(payId, GetGiftPayCallBack);
    }


    //恢复购买
    void ReBuyBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Restore shares the purchase callback, so a restored purchase grants rewards the same
        // way.
        PayBuild.PayBuildPayManage.Instance.Restore(payId, GetGiftPayCallBack);
    }

    void CloseBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }


    //根据item数量 设置box大小
    void SetBoxSize(int itemCount)
    {
        // Items sit 80 apart, centred on x=0, starting at -(n-1)*40. Three items land at -80, 0,
        // 80; four at -120, -40, 40, 120.
        float StartOffset = 0;
        float itemOffset = 80;

        switch (itemCount)
        {
            case 1:
                GreenBg.dimensions = new Vector2(370, 240);
                BrownBg.dimensions = new Vector2(320, 180);
                YellowBg.dimensions = new Vector2(280, 90);
                TipText.LineOfNum = 26;
                CloseBtn.transform.localPosition = new Vector3(160, 110, 0);
                StartOffset = 0f;
                break;

            case 2:
                GreenBg.dimensions = new Vector2(370, 240);
                BrownBg.dimensions = new Vector2(320, 180);
                YellowBg.dimensions = new Vector2(280, 90);
                TipText.LineOfNum = 26;
                CloseBtn.transform.localPosition = new Vector3(160, 110, 0);
                StartOffset = -itemOffset / 2.0f;
                break;

            case 3:
                GreenBg.dimensions = new Vector2(370, 240);
                BrownBg.dimensions = new Vector2(320, 180);
                YellowBg.dimensions = new Vector2(280, 90);
                TipText.LineOfNum = 26;
                CloseBtn.transform.localPosition = new Vector3(160, 110, 0);

                StartOffset = -itemOffset;

                break;

            case 4:
                // Four items widen every background by 80 and move the close button out by 40.
                GreenBg.dimensions = new Vector2(450, 240);
                BrownBg.dimensions = new Vector2(400, 180);
                YellowBg.dimensions = new Vector2(360, 90);
                TipText.LineOfNum = 26;
                CloseBtn.transform.localPosition = new Vector3(200, 110, 0);

                StartOffset = -itemOffset / 2.0f - itemOffset;

                break;
        }


        for (int i = 0; i < itemCount; i++)
        {
            Transform giftItemTran = ItemContainer.FindChild("GiftItem" + i);
            giftItemTran.gameObject.SetActive(true);
            giftItemTran.localPosition = new Vector3(StartOffset + i * itemOffset, 0, 0);
        }
        // Slots past itemCount are hidden so that leftovers from a larger pack shown earlier don't
        // appear.
        for (int i = itemCount; i < 4; i++)
        {
            Transform giftItemTran = ItemContainer.FindChild("GiftItem" + i);
            giftItemTran.gameObject.SetActive(false);
        }
    }


    void GetGiftPayCallBack(string result)
    {
        // Any result that doesn't compare equal to "Success" leaves the dialog open and grants
        // nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }


        Hide();

        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);



        // Grants the arrays from the last Show; for HappyPlayGift these are the parsed lists.
        for (int i = 0; i < rewardIdArr.Length; i++)
        {
            SingletonBase<PlayerData>.Instance.AddItemNum(RewardData.Instance.GetItemType(rewardIdArr[i]), rewardCountArr[i]);
        }


        //购买了马甲包极速版的常玩礼包 则显示常玩礼包结束界面
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable() && SingletonBase<PlayerData>.Instance.IsShenHeType() && giftType == GiftType.HappyPlayGift)
        {
            // Applies only when pay-version mode and IsShenHeType are both on and the pack is
            // HappyPlayGift. The gift id is recorded from PayJsonData.
            SingletonBase<PlayerData>.Instance.SetChangWanGiftState(SingletonBase<PayJsonData>.Instance.GetGiftID(PayJsonType.ChangwanGift));
        }



        switch (giftType)
        {
            case GiftType.NewPlayerGift:
                {
                    // The new-player pack is marked as bought before ModelBox shows the gift
                    // content.
                    SingletonBase<PlayerData>.Instance.SetNewPlayerGiftState(true);

                    ModelBox.Instance.ShowGiftContent();

                    // 新统计 点击_事件_参数列表 -----------------------
                    CollectInfoEvent.SendEvent
                        (
                        CollectInfoEvent.EventType.Purchase_NewPlayerGift,
                        "选择关卡",
                        "Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
                        );
                    break;
                }

            // Each pack type sends its own purchase event, tagged with the selected level as
            // "Level_" plus its number, such as "Level_3".
            case GiftType.CoinGift:                
                {
                    // 新统计 点击_事件_参数列表 -----------------------
                    CollectInfoEvent.SendEvent
                        (
                        CollectInfoEvent.EventType.Purchase_CoinGift,
                        "选择关卡",
                        "Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
                        );
                    break;
                }
            case GiftType.JewelGift:
                {
                    // 新统计 点击_事件_参数列表 -----------------------
                    CollectInfoEvent.SendEvent
                        (
                        CollectInfoEvent.EventType.Purchase_JewelGift,
                        "选择关卡",
                        "Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
                        );
                    break;
                }
            case GiftType.StrengthGift:
                {
                    // 新统计 点击_事件_参数列表 -----------------------
                    CollectInfoEvent.SendEvent
                        (
                        CollectInfoEvent.EventType.Purchase_StrengthGift,
                        "选择关卡",
                        "Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
                        );
                    break;
                }
            case GiftType.HappyPlayGift:
                {
                    // 新统计 点击_事件_参数列表 -----------------------
                    CollectInfoEvent.SendEvent
                        (
                        CollectInfoEvent.EventType.Purchase_HappyPlayGift,
                        "选择关卡",
                        "Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
                        );
                    break;
                }
        }


        // The caller's callback runs last, after rewards and state updates are done.
        if (GiftBoxCallBackEvent != null)
        {
            GiftBoxCallBackEvent();
        }
    }
}
