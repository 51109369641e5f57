/*
 * Builds and animates the in-game shop dialog. Init instantiates six shop items from a Resources
 * prefab into a 3 × 2 grid and fills each from ShopData by its 1-based id. Show refreshes button
 * prices on one platform type, drops the panel in from above, saves the previous dialog type for
 * back-key tracking and switches to the ThirdDialog layer. Hide restores that tracking, hides the
 * background and moves the panel away, deactivating it only when the tween completes.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class GameShopBox : MonoBehaviour
{
	public static GameShopBox Instance;

	public Transform ItemContainerTran;

	private UnityEngine.Object ShopItemObj;

	private Transform ShopItemTran;

	private GameShopItem ShopItemScript;

	private int itemIndex;

	private GameDialogType preBoxType;

	private float playTime = 0.4f;

	private Vector3 hidePos = new Vector3(0f, 800f, 0f);

	public void Init()
	{
		GameShopBox.Instance = this;
		// The prefab is loaded once and the cached object is reused on later Init calls.
		if (this.ShopItemObj == null)
		{
			this.ShopItemObj = Resources.Load("UIScene/GameShopItem");
		}
		for (int i = 1; i <= 6; i++)
		{
			this.ShopItemTran = ((GameObject)UnityEngine.Object.Instantiate(this.ShopItemObj)).transform;
			this.ShopItemTran.parent = this.ItemContainerTran;
			this.ShopItemTran.name = "Item" + i;
			if (i < 4)
			{
				// Ids 1 to 3 form the top row and 4 to 6 the bottom row, 131 apart: id 1 sits at x
				// = -131, id 2 at 0, id 3 at 131, and id 4 at x = -131, y = -195.
				this.ShopItemTran.localPosition = new Vector3(131 * (i - 2), 55f, 0f);
			}
			else
			{
				this.ShopItemTran.localPosition = new Vector3(131 * (i - 5), -195f, 0f);
			}
			this.ShopItemScript = this.ShopItemTran.GetComponent<GameShopItem>();
			// ItemId and payId tie the item to its ShopData row. Buy and gift types are set before
			// the other setters because SetNumberText, SetBuyButtonText and SetIconSprite branch
			// on them.
			this.ShopItemScript.ItemId = i;
			this.ShopItemScript.SetBuyType(ShopData.Instance.GetBuyType(i));
			this.ShopItemScript.SetTitleText(ShopData.Instance.GetName(i));
			this.ShopItemScript.SetGiftType(ShopData.Instance.GetGiftType(i));
			this.ShopItemScript.SetNumberText(ShopData.Instance.GetBuyCount(i), ShopData.Instance.GetGiftCount(i), ShopData.Instance.GetBuyIconName(i), ShopData.Instance.GetGiftIconName(i));
			this.ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
			this.ShopItemScript.SetIconSprite(ShopData.Instance.GetIconSpriteName(i));
			this.ShopItemScript.payId = ShopData.Instance.GetPayId(i);
		}
	}

	public void CloseOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlayType.PlayBuildIn);
		this.Hide();
	}

	public void Hide()
	{
		GameBackClickManage.Instance.CurType = GameDialogType.GameModelBox;
		GameBackClickManage.Instance.PreType = this.preBoxType;
		BlackBGController.Instance.HideBlackBG(GameDialogType.GameShopBox, 0f);
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.SecondDialog);
		// Show starts at local y = 800, while this exits toward world y = -800 through DOMove.
		this.transform.DOMove(-this.hidePos, this.playTime, false).SetEase(Ease.InOutBack).OnComplete(this.HideCallBack);
	}

	public void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlayType.PlayBuildIn);
		this.Hide();
	}

	private void PayVersionSetting()
	{
		if (PlatformSetting.Instance.PlatformType == PlatformItemType.DianXin)
		{
			for (int i = 1; i <= 6; i++)
			{
				this.ShopItemScript = this.ItemContainerTran.FindChild("Item" + i).GetComponent<GameShopItem>();
				this.ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
			}
		}
	}

	public void Show()
	{
		this.PayVersionSetting();
		base.gameObject.SetActive(true);
		this.transform.localPosition = this.hidePos;
		if (QualitySetting.IsHighQuality)
		{
			this.transform.DOMove(Vector3.zero, this.playTime, false).SetEase(Ease.OutElastic);
		}
		else
		{
			this.transform.DOMove(Vector3.zero, this.playTime, false).SetEase(Ease.OutBack);
		}
		// Saved before PreType is overwritten so Hide can restore it.
		this.preBoxType = GameBackClickManage.Instance.PreType;
		GameBackClickManage.Instance.CurType = GameDialogType.GameShopBox;
		GameBackClickManage.Instance.PreType = GameDialogType.GameModelBox;
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.ThirdDialog);
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GameShopBox, 0f);
	}

	private void HideCallBack()
	{
		base.gameObject.SetActive(false);
	}
}
