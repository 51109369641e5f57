/*
 * A purchase confirmation dialog for one shop item. InitData copies a GameShopItem into the title,
 * the icon and exactly one of five count panels. Show then picks the tip and buy-button text and
 * the button layout, and animates the box in. Hide animates it out and deactivates it when the
 * tween ends. Show and Hide also swap the back-key dialog types, the event layer and the black
 * background between this box and the shop box. Buy and restore clicks are passed back to the
 * stored item, so InitData must run before Show or any button click.
 */
using DG.Tweening;
using UnityEngine;

public class GameShopSureBox : MonoBehaviour
{
    /// <summary>
    /// Set by Init, not by Awake or Start, so Instance stays null until something calls Init.
    /// </summary>
    [HideInInspector]
    public static GameShopSureBox Instance;

    public EasyFontTextMesh TitleText;

    public tk2dSprite IconSprite;
    public GameObject DoubleCoin;

    public GameObject CoinGiftCount;
    public GameObject CoinCount;

    public GameObject JewelGiftCount;
    public GameObject JewelCount;

    public EasyFontTextMesh TipText;
    public EasyFontTextMesh BuyText;

    public GameObject BuyBtn;
    public GameObject CancelBtn;
    public GameObject ReBuyBtn;
    public GameObject CloseBtn;
    public tk2dSprite CloseSprte;

    /// <summary>
    /// The item from the last InitData call; PayVersionSetting reads its cost and payId, and the
    /// buy and restore handlers call back into it.
    /// </summary>
    private GameShopItem itemData;

    /// <summary>
    /// Duration in seconds of both the show and the hide tween.
    /// </summary>
    private float playTime = 0.4f;
    /// <summary>
    /// Off-screen offset: the low-quality show slides in from y = 1000, and Hide slides to
    /// -hidePos, so the box leaves downward to y = -1000.
    /// </summary>
    private Vector3 hidePos = new Vector3(0, 1000, 0);
    public void Init()
    {
        Instance = this;
    }

    public void InitData(GameShopItem itemData)
    {
        this.itemData = itemData;

        TitleText.text = itemData.titleName;
        IconSprite.SetSprite(itemData.iconName);
        // Each case turns on one panel and turns off the other four, so a panel left on by a
        // previously shown item is cleared. A buyType not listed here changes only the title and
        // icon and leaves every panel as it was.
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
                // A giftType of Null means no bonus and uses the single-count panel; any other
                // giftType uses the two-row panel, whose gift count gets a "+" prefix, e.g. a
                // giftCount of 50 shows "+50".
                switch (itemData.giftType)
                {
                    case ShopItemType.Null:
                        CoinCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                        CoinCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);

                        CoinCount.SetActive(true);
                        DoubleCoin.SetActive(false);
                        JewelCount.SetActive(false);
                        JewelGiftCount.SetActive(false);
                        CoinGiftCount.SetActive(false);
                        break;
                    default:
                        CoinGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                        CoinGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + itemData.giftCount;
                        CoinGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);
                        CoinGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.giftIconName);

                        CoinGiftCount.SetActive(true);
                        DoubleCoin.SetActive(false);
                        JewelCount.SetActive(false);
                        JewelGiftCount.SetActive(false);
                        CoinCount.SetActive(false);
                        break;
                }
                break;
            case ShopItemType.Jewel:
            // StrengthGift falls through and shares the jewel panels, including the same null and
            // non-null giftType split.
            case ShopItemType.StrengthGift:
                switch (itemData.giftType)
                {
                    case ShopItemType.Null:
                        JewelCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                        JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);

                        if (itemData.buyType == ShopItemType.StrengthGift)
                        {
                            // The StrengthGift icon is shrunk to 0.4; a Jewel item gets it back at
                            // full size.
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
                        break;
                    default:
                        JewelGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = itemData.buyCount;
                        JewelGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + itemData.giftCount;
                        JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.buyIconName);
                        JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(itemData.giftIconName);

                        DoubleCoin.SetActive(false);
                        JewelCount.SetActive(false);
                        JewelGiftCount.SetActive(true);
                        CoinCount.SetActive(false);
                        CoinGiftCount.SetActive(false);
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Chooses the text source. With the pay version enabled, the hint text, close sprite and
    /// button text come from PayJsonData for the Shop type and the item's cost; otherwise the tip
    /// and buy text come from PayTipsData, keyed by the item's payId.
    /// </summary>
    private void PayVersionSetting()
    {
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable())
        {
            PayJsonDataHelperMethod.SetHintText(PayJsonType.Shop, TipText);
            PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.Shop, CloseSprte);
            BuyText.text = SingletonBase<PayJsonData>.Instance.GetButtonText(PayJsonType.Shop, itemData.cost);
        }
        else
        {
            TipText.text = PayTipsData.Instance.GetTipText(itemData.payId);
            BuyText.text = PayTipsData.Instance.GetBuyText(itemData.payId);
        }

        // Two layouts. With a cancel button, buy sits at x = 100 and cancel at x = -100, with a
        // 200x80 collider centred. Without one, buy is centred at x = 0 with a 400x300 collider
        // shifted up by 100, and the close button is shown instead. Both branches set the collider
        // size and centre, so neither layout keeps values from the other.
        if (PlatformSetting.Instance.ShowCancelBtn)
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
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0);
            BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);
        }
    }
    public void Show()
    {
        PayVersionSetting();

        gameObject.SetActive(true);
        // Kills any running hide tween before starting the show tween. A killed tween does not
        // fire OnComplete, so the old HideCallBack can no longer deactivate the box after it
        // reappears.
        transform.DOKill();
        // High quality pops the box from zero scale at the centre with an elastic ease. The
        // position is reset here because Hide leaves the box at y = -1000. Low quality keeps full
        // scale and slides down from hidePos instead.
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

        // While the box is open, the back key targets this box, and the shop box is the one it
        // returns to.
        GameBackClickManage.Instance.CurType = GameDialogType.GameShopSureBox;
        GameBackClickManage.Instance.PreType = GameDialogType.GameShopBox;

        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.ForthDialog);
        BlackBGController.Instance.ShowBlackBG(GameDialogType.GameShopSureBox);
    }
    /// <summary>
    /// Plays the button-click sound, then runs the same Hide as the close button.
    /// </summary>
    public void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }
    public void Hide()
    {
        transform.DOKill();
        // The box slides to y = -1000 and is deactivated only when this tween completes.
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);

        // These values are fixed rather than saved in Show: the back key returns to the shop box
        // over the model box, and input drops to the third dialog layer.
        GameBackClickManage.Instance.CurType = GameDialogType.GameShopBox;
        GameBackClickManage.Instance.PreType = GameDialogType.GameModelBox;

        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.ThirdDialog);
        BlackBGController.Instance.HideBlackBG(GameDialogType.GameShopSureBox);
    }
    private void HideCallBack()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Same as Back, but with the close-button sound.
    /// </summary>
    private void CloseButtonOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
    /// <summary>
    /// Hands the purchase to the item given to InitData.
    /// </summary>
    private void SureBtnOnclick()
    {
        itemData.SureBuyOnClick();
    }
    /// <summary>
    /// Hands the restore request to the same stored item.
    /// </summary>
    private void ReBuyBtnOnclick()
    {
        itemData.RestoreOnClick();
    }
}
