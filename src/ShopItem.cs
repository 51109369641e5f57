/*
 * Holds one shop offer's display data and drives its purchase. Setup calls store the offer's
 * types, title, icon and counts in public fields and show the matching count panel. The buy and
 * gift types must be set before the icon and number calls, because both branch on them. A click
 * either pays at once or hands this item to the shared confirmation box, whose buttons call back
 * into it. Both paths end in PayCallBack, which credits the bought and gift amounts to player data
 * and records a purchase event through CollectInfoEvent.
 */
using UnityEngine;
using PayBuild;
using System;
public class ShopItem : MonoBehaviour {

    public EasyFontTextMesh TitleText;
    public EasyFontTextMesh BuyButtonText;
    public tk2dSprite IconSprite;
    //数量
    public GameObject DoubleCoin;
    public GameObject CoinGiftCount;
    public GameObject CoinCount;

    public GameObject JewelGiftCount;
    public GameObject JewelCount;
    
    /// <summary>
    /// ShopSureBox copies these fields when it shows this offer, so they must be filled before the
    /// box opens.
    /// </summary>
    [HideInInspector]
    public int cost;
    [HideInInspector]
    public string titleName;
    [HideInInspector]
    public string iconName;
    /// <summary>
    /// Counts are kept as strings and parsed only after a successful payment, so a non-numeric
    /// value throws there rather than during setup.
    /// </summary>
    [HideInInspector]
    public string buyCount;
    [HideInInspector]
    public string giftCount;
    [HideInInspector]
    public string buyIconName;
    [HideInInspector]
    public string giftIconName;
    [HideInInspector]
    public int payId;
    [HideInInspector]
    public ShopItemType buyType;
    [HideInInspector]
    public ShopItemType giftType;
    [HideInInspector]
    public int ItemId;


    /// <summary>
    /// Once the permanent coin multiplier is owned, the double-coin offer shows a fixed activated
    /// label instead of its price. Otherwise the price gets a currency suffix, e.g. 6 is shown with
    /// the suffix appended.
    /// </summary>
    public void SetBuyButtonText(int cost) 
    {
        this.cost = cost;

        if (buyType == ShopItemType.DoubleCoin && PlayerData.Instance.GetForeverMultipleCoin() == 1)
        {
            BuyButtonText.text = "已激活";
        }
        else
        {
            BuyButtonText.text = cost + "元";
        }
    }

    public void SetTitleText(string title) 
    {
        titleName = title;
        TitleText.text = title;
    }

    public void SetIconSprite(string iconName)
    {
        this.iconName = iconName;

        // The double-coin icon is drawn at 0.8. Every other type is set back to full scale.
        if (buyType == ShopItemType.DoubleCoin)
        {
            IconSprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
        } 
        else
        {
            IconSprite.scale = Vector3.one;
        }
 
        IconSprite.SetSprite(iconName);
    }
    public void SetNumberText(string buyCount, string giftCount, string buyIconName, string giftIconName) 
    {
        this.buyCount = buyCount;
        this.buyIconName = buyIconName;
        // Each handled case turns on exactly one of the five count panels and turns the other four
        // off. Buy types that are not listed leave the panels as they are. Panel children are
        // found by name, so each panel needs children with these exact names, or the lookup
        // returns null.
        switch (buyType)
        {
            case ShopItemType.DoubleCoin:
                DoubleCoin.GetComponent<EasyFontTextMesh>().text = buyCount;
                DoubleCoin.SetActive(true);

                JewelCount.SetActive(false);
                CoinCount.SetActive(false);

                JewelGiftCount.SetActive(false);
                CoinGiftCount.SetActive(false);
                break;
            case ShopItemType.Coin:
                // With no gift, giftCount is forced to "0" so PayCallBack can still add it to the
                // bought count, e.g. "100" plus "0" reports 100.
                if (giftType == ShopItemType.Null)
                {
                    this.giftCount = "0";
                    CoinCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    CoinCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);

                    CoinCount.SetActive(true);

                    DoubleCoin.SetActive(false);

                    JewelCount.SetActive(false);

                    JewelGiftCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }
                else 
                {
                    this.giftCount = giftCount;
                    this.giftIconName = giftIconName;
                    CoinGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    CoinGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + giftCount;
                    CoinGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                    CoinGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(giftIconName);
                    CoinGiftCount.SetActive(true);

                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(false);

                    JewelGiftCount.SetActive(false);
                    CoinCount.SetActive(false);
                }
                break;
            // Strength gifts reuse the jewel panels.
            case ShopItemType.StrengthGift:
            case ShopItemType.Jewel:
                if (giftType == ShopItemType.Null)
                {
                    this.giftCount = "0";
                    JewelCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                    DoubleCoin.SetActive(false);
                    CoinCount.SetActive(false);

                    JewelCount.SetActive(true);

                    JewelGiftCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }
                else
                {
                    this.giftCount = giftCount;
                    this.giftIconName = giftIconName;
                    JewelGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    JewelGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + giftCount;
                    JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                    
                    JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(giftIconName);
                    // In the gift panel, strength icons are drawn at 0.4, while jewel icons keep
                    // their current sprite scale.
                    if (buyType == ShopItemType.StrengthGift) 
                    {
                        JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().scale = new Vector3(0.4f, 0.4f, 0.4f);
                        JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().scale = new Vector3(0.4f, 0.4f, 0.4f);
                    }

                    JewelGiftCount.SetActive(true);
                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(false);
                    CoinCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// Enum.Parse needs the exact member name, e.g. "Coin"; an unknown name throws
    /// ArgumentException.
    /// </summary>
    public void SetBuyType(string typeStr) 
    {
        buyType = (ShopItemType)System.Enum.Parse(typeof(ShopItemType), typeStr);
    }
    public void SetGiftType(string typeStr)
    {
        giftType = (ShopItemType)System.Enum.Parse(typeof(ShopItemType), typeStr);
    }


    /// <summary>
    /// The click sound plays even when an already owned double-coin offer ignores the click. The
    /// confirmation box is skipped, and payment starts at once, only when the pay version is
    /// enabled and the shop pay data is not in its activated state.
    /// </summary>
    void BuyOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);

        if (buyType == ShopItemType.DoubleCoin && PlayerData.Instance.GetForeverMultipleCoin() == 1)
            return;

        if (PlayerData.Instance.GetPayVersionEnable() && !PayJsonData.Instance.GetIsActivedState(PayJsonType.Shop))
        {
            SureBuyOnClick();
        }
        else 
        {
            ShopSureBox.Instance.InitData(this);
            UIController.Instance.Show(UIBoxType.ShopSureBox);
        }
    }

    /// <summary>
    /// Called straight from a click or from the confirmation box's buy button; the payment result
    /// arrives in PayCallBack.
    /// </summary>
    public void SureBuyOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        PayBuildPayManage.Instance.Pay(payId, PayCallBack);
    }

    /// <summary>
    /// Restore uses the same callback, so a successful restore credits items exactly as a purchase
    /// does.
    /// </summary>
    public void RestoreOnClick() 
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        PayBuildPayManage.Instance.Restore(payId,PayCallBack);
    }

    /// <summary>
    /// Only the exact string "Success" counts; anything else only logs. On success, the bought
    /// amount is credited by buy type and then the gift amount by gift type. For example, buying
    /// "100" coins with a gift of "20" coins adds 100, then 20, and reports 120 in the event.
    /// </summary>
    private void PayCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            // The confirmation box is hidden on every success, including purchases that skipped
            // it.
            ShopSureBox.Instance.Hide();
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, 101);

            switch (buyType)
            {
                case ShopItemType.DoubleCoin:
                    PlayerData.Instance.SetForeverMultipleCoin();
                    CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_DoubleCoin, new String[] { "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
                    // The label switches to activated right away, matching what SetBuyButtonText
                    // shows once the flag is set.
                    BuyButtonText.text = "已激活";
                    DuplicateBoxManage.Instance.SetDoubleCoinText();
                    break;
                case ShopItemType.StrengthGift:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Strength, int.Parse(buyCount));
                    CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_StrengthGift, new String[] { "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
                    break;
                case ShopItemType.Coin:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, int.Parse(buyCount));
                    CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Coin_, (int.Parse(buyCount) + int.Parse(giftCount)).ToString(), new String[] { "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
                    break;
                case ShopItemType.Jewel:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, int.Parse(buyCount));
                    CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Jewel_, (int.Parse(buyCount) + int.Parse(giftCount)).ToString(), new String[] { "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
                    break;

            }
            // A gift type of Null credits nothing. DoubleCoin has no case here, so as a gift type
            // it also credits nothing.
            switch (giftType)
            {
                case ShopItemType.Null:
                    break;
                case ShopItemType.Coin:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, int.Parse(giftCount));
                    break;
                case ShopItemType.Jewel:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, int.Parse(giftCount));
                    break;
                case ShopItemType.StrengthGift:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Strength, int.Parse(giftCount));
                    break;
            }
        }
        else
        {
            Debug.Log("Fail");
        }
    }
}
