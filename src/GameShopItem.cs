/*
 * Represents one shop offer. The setters store ShopData values in fields and choose which one of
 * five count widgets is visible: double coin, coin, coin with gift, jewel, or jewel with gift.
 * Clicking buy opens the confirmation dialog with this item, unless a double coin offer is already
 * owned. Confirming or restoring goes through the pay manager with PayCallBack. On a "Success"
 * result the callback hides the confirmation, credits the bought amount by buy type, sends a
 * purchase event, then credits any gift by gift type.
 */
using PayBuild;
using System;
using UnityEngine;

public partial class GameShopItem : MonoBehaviour
{
	public EasyFontTextMesh TitleText;

	public EasyFontTextMesh BuyButtonText;

	public tk2dSprite IconSprite;

	public GameObject DoubleCoin;

	public GameObject CoinGiftCount;

	public GameObject CoinCount;

	public GameObject JewelGiftCount;

	public GameObject JewelCount;

	[HideInInspector]
	public int cost;

	[HideInInspector]
	public string titleName;

	[HideInInspector]
	public string iconName;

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
	public GameShopItem.ShopItemType buyType;

	[HideInInspector]
	public GameShopItem.ShopItemType giftType;

	[HideInInspector]
	public int ItemId;

	public void SetBuyButtonText(int cost)
	{
		this.cost = cost;
		// A double coin offer already owned (GetForeverMultipleCoin returns 1) shows a fixed label
		// instead of a price. Otherwise a cost of 6 is shown as 6 followed by a currency suffix.
		if (this.buyType == GameShopItem.ShopItemType.DoubleCoin && SingletonBase<PlayerData>.Instance.GetForeverMultipleCoin() == 1)
		{
			this.BuyButtonText.text = "已激活";
		}
		else
		{
			this.BuyButtonText.text = cost + "元";
		}
	}

	public void SetTitleText(string title)
	{
		this.titleName = title;
		this.TitleText.text = title;
	}

	public void SetIconSprite(string iconName)
	{
		this.iconName = iconName;
		// Double coin icons are drawn at 0.8; every other type is reset to 1 so no earlier scale
		// carries over.
		if (this.buyType == GameShopItem.ShopItemType.DoubleCoin)
		{
			this.IconSprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		else
		{
			this.IconSprite.scale = Vector3.one;
		}
		this.IconSprite.SetSprite(iconName);
	}

	public void SetNumberText(string buyCount, string giftCount, string buyIconName, string giftIconName)
	{
		this.buyCount = buyCount;
		this.buyIconName = buyIconName;
		// Each branch leaves exactly one widget active. For other buy types only buyCount and
		// buyIconName are stored, and those stored values are read later by PayCallBack.
		switch (this.buyType)
		{
		case GameShopItem.ShopItemType.DoubleCoin:
			this.DoubleCoin.GetComponent<EasyFontTextMesh>().text = buyCount;
			this.DoubleCoin.SetActive(true);
			this.JewelCount.SetActive(false);
			this.CoinCount.SetActive(false);
			this.JewelGiftCount.SetActive(false);
			this.CoinGiftCount.SetActive(false);
			break;
		case GameShopItem.ShopItemType.Coin:
			if (this.giftType == GameShopItem.ShopItemType.Null)
			{
				// Forced to "0" when there is no gift, so PayCallBack can int.Parse it into the
				// logged total.
				this.giftCount = "0";
				this.CoinCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
				this.CoinCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
				this.CoinCount.SetActive(true);
				this.DoubleCoin.SetActive(false);
				this.JewelCount.SetActive(false);
				this.JewelGiftCount.SetActive(false);
				this.CoinGiftCount.SetActive(false);
			}
			else
			{
				this.giftCount = giftCount;
				this.giftIconName = giftIconName;
				this.CoinGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
				// A gift of 50 is shown as +50.
				this.CoinGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + giftCount;
				this.CoinGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
				this.CoinGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(giftIconName);
				this.CoinGiftCount.SetActive(true);
				this.DoubleCoin.SetActive(false);
				this.JewelCount.SetActive(false);
				this.JewelGiftCount.SetActive(false);
				this.CoinCount.SetActive(false);
			}
			break;
		case GameShopItem.ShopItemType.StrengthGift:
		case GameShopItem.ShopItemType.Jewel:
			if (this.giftType == GameShopItem.ShopItemType.Null)
			{
				this.giftCount = "0";
				this.JewelCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
				this.JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
				this.DoubleCoin.SetActive(false);
				this.CoinCount.SetActive(false);
				this.JewelCount.SetActive(true);
				this.JewelGiftCount.SetActive(false);
				this.CoinGiftCount.SetActive(false);
			}
			else
			{
				this.giftCount = giftCount;
				this.giftIconName = giftIconName;
				this.JewelGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
				this.JewelGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + giftCount;
				this.JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
				this.JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(giftIconName);
				// StrengthGift shares the jewel widget but shrinks both icons to 0.4.
				if (this.buyType == GameShopItem.ShopItemType.StrengthGift)
				{
					this.JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().scale = new Vector3(0.4f, 0.4f, 0.4f);
					this.JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().scale = new Vector3(0.4f, 0.4f, 0.4f);
				}
				this.DoubleCoin.SetActive(false);
				this.JewelCount.SetActive(false);
				this.JewelGiftCount.SetActive(true);
				this.CoinCount.SetActive(false);
				this.CoinGiftCount.SetActive(false);
			}
			break;
		}
	}

	public void SetBuyType(string typeStr)
	{
		// Enum.Parse is case-sensitive here. It throws ArgumentException for a name that is not a
		// ShopItemType member.
		this.buyType = (GameShopItem.ShopItemType)Enum.Parse(typeof(GameShopItem.ShopItemType), typeStr);
	}

	public void SetGiftType(string typeStr)
	{
		this.giftType = (GameShopItem.ShopItemType)Enum.Parse(typeof(GameShopItem.ShopItemType), typeStr);
	}

	private void BuyOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, AudioManger.PlayType.PlayBuildIn);
		// The sound plays before this check, so an owned double coin offer still clicks but opens
		// nothing.
		if (this.buyType == GameShopItem.ShopItemType.DoubleCoin && SingletonBase<PlayerData>.Instance.GetForeverMultipleCoin() == 1)
		{
			return;
		}
		// The confirmation dialog is given this item before it is shown.
		GameShopSureBox.Instance.InitData(this);
		GameShopSureBox.Instance.Show();
	}

	public void SureBuyOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, AudioManger.PlayType.PlayBuildIn);
		// Pay and Restore share PayCallBack, so a restored purchase credits the same items as a
		// new one.
		PayBuildPayManage.Instance.Pay(this.payId, new PayBuildPayManage.PayCallBack(this.PayCallBack));
	}

	public void RestoreOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, AudioManger.PlayType.PlayBuildIn);
		PayBuildPayManage.Instance.Restore(this.payId, new PayBuildPayManage.PayCallBack(this.PayCallBack));
	}

	private void PayCallBack(string result)
	{
		// Any other result, including an empty string, only logs. A null result throws
		// NullReferenceException.
		if (result.CompareTo("Success") == 0)
		{
			GameShopSureBox.Instance.Hide();
			switch (this.buyType)
			{
			case GameShopItem.ShopItemType.DoubleCoin:
				SingletonBase<PlayerData>.Instance.SetForeverMultipleCoin();
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_DoubleCoin, new string[]
				{
					"选择关卡",
					"Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
				});
				this.BuyButtonText.text = "已激活";
				break;
			case GameShopItem.ShopItemType.StrengthGift:
				// buyCount was stored as text by SetNumberText. int.Parse throws on a non-numeric
				// value before any event is sent.
				SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Strength, int.Parse(this.buyCount));
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_StrengthGift, new string[]
				{
					"选择关卡",
					"Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
				});
				break;
			case GameShopItem.ShopItemType.Coin:
				SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Coin, int.Parse(this.buyCount));
				// The logged count is bought plus gift: 100 coins with a 20 gift sends 120. Only
				// 100 is added here; the gift is added in the second switch.
				CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Coin_, (int.Parse(this.buyCount) + int.Parse(this.giftCount)).ToString(), new string[]
				{
					"选择关卡",
					"Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
				});
				break;
			case GameShopItem.ShopItemType.Jewel:
				SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Jewel, int.Parse(this.buyCount));
				CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Jewel_, (int.Parse(this.buyCount) + int.Parse(this.giftCount)).ToString(), new string[]
				{
					"选择关卡",
					"Level_" + SingletonBase<PlayerData>.Instance.GetSelectedLevel()
				});
				break;
			}
			// Gifts are credited by their own type, independent of the buy type, so a coin
			// purchase can carry a jewel gift.
			switch (this.giftType)
			{
			case GameShopItem.ShopItemType.Null:
				break;
			case GameShopItem.ShopItemType.Coin:
				SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Coin, int.Parse(this.giftCount));
				break;
			case GameShopItem.ShopItemType.Jewel:
				SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Jewel, int.Parse(this.giftCount));
				break;
			case GameShopItem.ShopItemType.StrengthGift:
				SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Strength, int.Parse(this.giftCount));
				break;
			}
		}
		else
		{
			Debug.Log("Fail");
		}
	}
}
