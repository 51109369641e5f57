/*
 * Builds and animates the shop panel. Init clones the ShopItem prefab six times under
 * ItemContainerTran, names them Item1 to Item6, and fills each from ShopData by its index. Later
 * refreshes find the items again by those names. Show drops the panel in from hidePos, and Hide
 * slides it out the other way, deactivating the object only when that tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class ShopManage : UIBoxBase 
{
    public static ShopManage Instance = null;
    public Transform ItemContainerTran = null;
	
	//物体对象
	private Object ShopItemObj = null;
    /// <summary>
    /// Scratch fields that each loop pass overwrites, so after Init they point at Item6.
    /// </summary>
    private Transform ShopItemTran = null;
    private ShopItem ShopItemScript = null;
    private int itemIndex;

    /// <summary>
    /// Duration in seconds shared by the show and hide tweens.
    /// </summary>
    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    //初始化
    public override void Init() 
    {
        Instance = this;

        if (ShopItemObj == null) 
        {
            // The prefab is loaded once and reused if Init runs again.
            ShopItemObj = Resources.Load("UIScene/ShopItem");
        }
        for (int i = 1; i <= 6; i++) 
        {
            ShopItemTran = ((GameObject)Instantiate(ShopItemObj)).transform;
            ShopItemTran.parent = ItemContainerTran;
            ShopItemTran.name = "Item" + i;
            // Items 1 to 3 form the top row at y 55: for example, i = 1 gives x = (1 - 2) * 131 =
            // -131, and i = 3 gives x = 131.
            if (i < 4)
            {
                ShopItemTran.localPosition = new Vector3((i - 2) * 131f, 55f, 0f);
            }
            else 
            {
                // Items 4 to 6 form the bottom row at y -195, with x of -131, 0 and 131.
                ShopItemTran.localPosition = new Vector3((i-5) * 131f, -195f, 0f);
            }

            ShopItemScript = ShopItemTran.GetComponent<ShopItem>();
            ShopItemScript.ItemId = i;
            ShopItemScript.SetBuyType(ShopData.Instance.GetBuyType(i));
            ShopItemScript.SetTitleText(ShopData.Instance.GetName(i));
            ShopItemScript.SetGiftType(ShopData.Instance.GetGiftType(i));
            ShopItemScript.SetNumberText(ShopData.Instance.GetBuyCount(i), ShopData.Instance.GetGiftCount(i), ShopData.Instance.GetBuyIconName(i), ShopData.Instance.GetGiftIconName(i));
            ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
            ShopItemScript.SetIconSprite(ShopData.Instance.GetIconSpriteName(i));

            ShopItemScript.payId = ShopData.Instance.GetPayId(i);
        }
    }

    //关闭商店
    public void CloseOnClick() 
    {
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        }
        Hide();
    }
    
    //隐藏
    public override void Hide()
    {
    
        // The panel slides to (0, -1000, 0), the opposite of the show start point, and is
        // deactivated only after the 0.4 second tween finishes.
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
        UIController.Instance.Hide(UIBoxType.ShopBox);
		//解除UI特效
		UIEventLayerController.Instance.SetEventLayer(UIEventLayer.UI);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.ShopBox,0f); 

    }

    //返回
    public override void Back() 
    {
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        }
        Hide();
    
    }

    //修改双倍金币显示按钮
    public void SetDoubleCoinData()
    {
        // This finds the item by the "Item1" name given in Init, so that naming must stay in step.
        ItemContainerTran.FindChild("Item1").GetComponent<ShopItem>().SetBuyButtonText(ShopData.Instance.GetCost(1));
    }

    //电信版本刷新商品价格
    private void PayVersionSetting()
    {
        if (PlatformSetting.Instance.PlatformType == PlatformItemType.DianXin)
        {
            for (int i = 1; i <= 6; i++)
            {
                ShopItemScript = ItemContainerTran.FindChild("Item" + i).GetComponent<ShopItem>();
                ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
            }
        }
        
    }

    //显示商店
    public override void Show()
    {
        PayVersionSetting();
        gameObject.SetActive(true);
        // A hide still sliding out is stopped, so its callback cannot deactivate the panel.
        transform.DOKill();
        // The panel starts at (0, 1000, 0) and eases to the centre.
        transform.localPosition = hidePos;

        if (QualitySetting.IsHighQuality)
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        else
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);

		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.ShopBox,0.0f,0.5f);
    }
    
    private void HideCallBack() 
    {
        gameObject.SetActive(false);
    }
}
