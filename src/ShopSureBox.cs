/*
 * Shows a confirmation dialog for one shop offer and forwards its buttons to that offer. InitData
 * copies the offer's title, icon and count panel from the ShopItem and keeps a reference to it.
 * Show then fills the tip and buy texts and lays out the buttons from that same item, so InitData
 * must run first. The buy and restore buttons call back into the stored item, and Hide slides the
 * box away and deactivates it when the slide ends.
 */
using UnityEngine;
using DG.Tweening;
using PayBuild;
public class ShopSureBox : UIBoxBase
{
    /// <summary>
    /// Set in Init and used by ShopItem to open and hide the box. Being static, it stays null until
    /// Init runs.
    /// </summary>
    [HideInInspector]
    public static ShopSureBox Instance;
    public EasyFontTextMesh TitleText;
    public tk2dSprite IconSprite;
    //数量
    public GameObject DoubleCoin;
    public GameObject CoinGiftCount;
    public GameObject CoinCount;

    public GameObject JewelGiftCount;
    public GameObject JewelCount;
    //文本
    public EasyFontTextMesh TipText;
    public EasyFontTextMesh BuyText;
    //按钮
    public GameObject BuyBtn;
    public GameObject CancelBtn;
    public GameObject ReBuyBtn;
    public GameObject CloseBtn;

    public tk2dSprite CloseSprte;

    private ShopItem itemData;
    /// <summary>
    /// playTime is the show animation length in seconds. hidePos is the off-screen start point,
    /// 1000 units up on y, and its negation is where Hide sends the box.
    /// </summary>
    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0.0f, 1000f, 0.0f);

    public override void Init()
    {
        Instance = this;
    }
    public void InitData(ShopItem itemData)
    {
        this.itemData = itemData;
        TitleText.text = itemData.titleName;
        IconSprite.SetSprite(itemData.iconName);

        // Mirrors the item's own panel choice: each handled case turns on exactly one of the five
        // count panels and turns the other four off.
        switch (itemData.buyType)
        {
            case ShopItemType.DoubleCoin:
                DoubleCoin.GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                DoubleCoin.SetActive(true);
                JewelCount.SetActive(false);
                CoinCount.SetActive(false);
                JewelGiftCount.SetActive(false);
                CoinGiftCount.SetActive(false);
                break;
            case ShopItemType.Coin:
                if (itemData.giftType == ShopItemType.Null)
                {
                    CoinCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                    CoinCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);

                    CoinCount.SetActive(true);

                    DoubleCoin.SetActive(false);

                    JewelCount.SetActive(false);

                    JewelGiftCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }
                else
                {
                    CoinGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                    CoinGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + itemData.giftCount;
                    CoinGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);
                    CoinGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.giftIconName);
                    CoinGiftCount.SetActive(true);

                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(false);

                    JewelGiftCount.SetActive(false);
                    CoinCount.SetActive(false);
                }
                break;
            case ShopItemType.StrengthGift:
            case ShopItemType.Jewel:
                if (itemData.giftType == ShopItemType.Null)
                {
                    JewelCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                    JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);

                    // The same JewelCount panel serves both strength and jewel offers, so its icon
                    // scale is set both ways here: 0.4 for strength and 1 for jewels.
                    if (itemData.buyType == ShopItemType.StrengthGift)
                    {
                        JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().scale = new Vector3(0.4f, 0.4f, 0.4f);

                    }
                    else
                    {
                        JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().scale = Vector3.one;
                    }

                    DoubleCoin.SetActive(false);
                    CoinCount.SetActive(false);

                    JewelCount.SetActive(true);

                    JewelGiftCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }   
                else
                {
                    JewelGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                    JewelGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + itemData.giftCount;
                    JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);
                    JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.giftIconName);

                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(false);

                    JewelGiftCount.SetActive(true);

                    CoinCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// With the pay version on, the tip, CloseSprte and buy label come from the shop pay data and
    /// the item's cost. Otherwise the tip and buy texts are looked up by the item's payId.
    /// </summary>
    private void PayVersionSetting()
    {
        if (PlayerData.Instance.GetPayVersionEnable())
        {
            PayJsonDataHelperMethod.SetHintText(PayJsonType.Shop, TipText);
            PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.Shop, CloseSprte);
            BuyText.text = PayJsonData.Instance.GetButtonText(PayJsonType.Shop, itemData.cost);
        }
        else
        {
            TipText.text = PayTipsData.Instance.GetTipText(itemData.payId);
            BuyText.text = PayTipsData.Instance.GetBuyText(itemData.payId);
        }

        // With a cancel button, buy and cancel sit side by side at x 100 and -100, and the buy
        // collider fits a 200 by 80 area. Without one, the lone buy button is centred and its
        // collider grows to 400 by 300 with its centre raised 100. It then spans -50 to 250 on y
        // in the button's own space, taking in the area above the button.
        if (PlatformSetting.Instance.ShowCancelBtn)
        {
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(true);
            CloseBtn.SetActive(false);

            BuyBtn.transform.localPosition = new Vector3(100f, -200f, 0);
            CancelBtn.transform.localPosition = new Vector3(-100f, -200f, 0);
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200f, 80f, 0);
            BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
        }
        else
        {
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(false);
            CloseBtn.SetActive(true);

            BuyBtn.transform.localPosition = new Vector3(0f, -200f, 0);
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400f, 300f, 0);
            BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0f, 100f, 0);

        }
    }

    public override void Show()
    {
        PayVersionSetting();
        gameObject.SetActive(true);

        // Killing running tweens first stops an unfinished hide slide from firing its callback and
        // deactivating the box after it reappears.
        transform.DOKill();
        // High quality pops the box in from zero scale with an elastic ease. Otherwise it drops
        // from 1000 units up to the centre.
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

        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.ShopSureBox, 0f, 0.5f);
    }
    public override void Hide()
    {
        // The slide ends 1000 units below centre, and only then does HideCallBack deactivate the
        // object, so the box stays active during the 0.3 second slide.
        float hideTime = 0.3f;
        transform.DOKill();

        transform.DOLocalMove(-hidePos, hideTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);

        // The event layer goes back to Dialog, and the UI controller is told the box is closed
        // right away, not when the slide ends.
        UIEventLayerController.Instance.SetEventLayer(UIEventLayer.Dialog);

        UIBlackBGController.Instance.HideBlackBG(UIBoxType.ShopSureBox);

        UIController.Instance.Hide(UIBoxType.ShopSureBox);
    }

    /// <summary>
    /// Back and the close button behave the same way: play the close sound, then hide.
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
    }

    private void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    void CloseButtonOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
    }

    /// <summary>
    /// Both buttons forward to the stored item, so its payment callback, not this box, credits the
    /// purchase and hides the box on success.
    /// </summary>
    void SureBtnOnclick()
    {
        itemData.SureBuyOnClick();
    }

    void ReBuyBtnOnclick()
    {
        itemData.RestoreOnClick();
    }
}
