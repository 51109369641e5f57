/*
 * Shows one role's upgrade panel and carries out upgrades. Init reads the current level from the
 * id and derives the max-level id. It then either compares current, next and max stats with an
 * upgrade cost, or shows the max-level view, and it reruns after every change to refresh the
 * panel. A normal upgrade spends the next level's cost, or detours through the gift box, and
 * SetPlayerData then moves to the next id. The one-click path opens OneKeyFullLevelBox with this
 * instance. A Success result grants the two full-level gifts and jumps straight to the max-level
 * id.
 */
using UnityEngine;

public class UpgradePart : MonoBehaviour
{
	[HideInInspector]
	public static UpgradePart Instance;
	
	public ModelBox modelBox;
	public tk2dSprite roleIconSprite;
	public EasyFontTextMesh roleNameText;
	public EasyFontTextMesh levelText;
	public tk2dTextMesh upgradeCountText;
	public tk2dSprite upgradeTypeSprite;
	public ProgressBar powerProgressBar;
	public ProgressBar coinProgressBar;
	public GameObject UpgradeBtn;
	public GameObject MaxLevelSprite;
	public GameObject FullLevelContent;
	public GameObject DescContent;
	public EasyFontTextMesh DescText;
	public GameObject PowerUpgradeContent;
	public GameObject PowerFullLevelContent;
	public GameObject CoinUpgradeContent;
	public GameObject CoinFullLevelContent;
	public EasyFontTextMesh PowerOriginalText;
	public EasyFontTextMesh PowerUpgradeText;
	public EasyFontTextMesh PowerFullLevelText;
	public EasyFontTextMesh CoinOriginalText;
	public EasyFontTextMesh CoinUpgradeText;
	public EasyFontTextMesh CoinFullLevelText;
	public EasyFontTextMesh SkillDescText;
	public Transform GiftListTran;
	public BoxCollider FullLevelBtnCollider;
	public EasyFontTextMesh FullLevelText;
	
	private float curPower;
	private float nextPower;
	private float maxPower;
	private float curCoin;
	private float nextCoin;
	private float maxCoin;
	private int modelId;
	private int maxModelId;
	private int curLevel;
	private int maxLevel;
	private int upgradeCount;
	private PlayerData.ItemType upgradeType;

	public void Init(int modelId)
	{
		// Instance is assigned here rather than on load, so it is only usable after the first
		// Init.
		Instance = this;
		this.modelId = modelId;
		curLevel = IDTool.GetLevel(this.modelId);
		maxLevel = ModelData.Instance.GetMaxLevel(modelId);
		// maxModelId keeps the hundreds of modelId and puts maxLevel below them, so 305 with max
		// level 10 gives 310.
		maxModelId = modelId / 100 * 100 + maxLevel;
		roleIconSprite.SetSprite("role_" + PlayerData.Instance.GetPlayerSkillNameByModelId(modelId));
		roleNameText.text = ModelData.Instance.GetName(modelId);
		levelText.text = "LV." + curLevel + "/" + maxLevel;
		SkillDescText.text = ModelData.Instance.GetSkillDesc(modelId);
		
		if (curLevel < maxLevel)
		{
			ShowFullLevelContent(false);
			curPower = ModelData.Instance.GetPower(modelId);
			// Next-level values come from modelId + 1. The bars show current against max, so power
			// 40 of 100 fills 0.4.
			nextPower = ModelData.Instance.GetPower(modelId+1);
			maxPower = ModelData.Instance.GetPower(maxModelId);
			curCoin = ModelData.Instance.GetCoinAddPercent(modelId);
			nextCoin = ModelData.Instance.GetCoinAddPercent(modelId+1);
			maxCoin = ModelData.Instance.GetCoinAddPercent(maxModelId);
			PowerOriginalText.text = curPower.ToString();
			PowerUpgradeText.text = nextPower.ToString();
			// The coin bonus is stored as a fraction, so 0.15 displays as 15%.
			CoinOriginalText.text = (curCoin*100).ToString() + "%";
			CoinUpgradeText.text = (nextCoin*100).ToString() + "%";
			powerProgressBar.SetProgress(curPower / maxPower);
			coinProgressBar.SetProgress(curCoin / maxCoin);
			// The cost and currency belong to the level being reached, hence modelId + 1.
			upgradeType = ModelData.Instance.GetUpgradeType(modelId+1);
			upgradeCount = ModelData.Instance.GetUpgradeCount(modelId+1);
			upgradeTypeSprite.SetSprite(ModelData.Instance.GetUpgradeTypeSprite(modelId+1));
			upgradeCountText.text = upgradeCount.ToString();
			SetFullLevelGiftData();
		}
		else
		{
			ShowFullLevelContent(true);
			maxPower = ModelData.Instance.GetPower(maxModelId);
			maxCoin = ModelData.Instance.GetCoinAddPercent(maxModelId);
			PowerFullLevelText.text = maxPower.ToString();
			CoinFullLevelText.text = (maxCoin*100).ToString() + "%";
			powerProgressBar.SetProgress(1);
			coinProgressBar.SetProgress(1);
			DescText.text = ModelData.Instance.GetDescription(maxModelId);
		}
	}
	
	private void SetFullLevelGiftData()
	{	
		PayVersionSetting();
		
		Transform giftItemTran;
		// The loop needs children GiftItem1 and GiftItem2 under GiftListTran, each with NameText
		// and CountText children. FindChild returns null for a missing one, and the next access
		// then throws.
		for (int i=1;i<=2;i++)
		{
			giftItemTran = GiftListTran.FindChild("GiftItem"+i);
		
			giftItemTran.GetComponent<tk2dSprite>().SetSprite(FullLevelGiftData.Instance.GetGiftIcon(i));
			giftItemTran.GetComponent<tk2dSprite>().scale = new Vector3(0.8f, 0.8f, 0.8f);
			giftItemTran.FindChild("NameText").GetComponent<EasyFontTextMesh>().text = FullLevelGiftData.Instance.GetGiftDesc(i);
			giftItemTran.FindChild("CountText").GetComponent<tk2dTextMesh>().text = "X" + FullLevelGiftData.Instance.GetGiftCount(i);
		}
	}
	
	public void ShowFullLevelContent(bool isFullLevel)
	{
		UpgradeBtn.SetActive(!isFullLevel);
		MaxLevelSprite.SetActive(isFullLevel);
		FullLevelContent.SetActive(!isFullLevel);
		DescContent.SetActive(isFullLevel);
		PowerUpgradeContent.SetActive(!isFullLevel);
		PowerFullLevelContent.SetActive(isFullLevel);
		CoinUpgradeContent.SetActive(!isFullLevel);
		CoinFullLevelContent.SetActive(isFullLevel);
	}

	public void UpgradeToFullLevel()
	{
		for (int i = 1; i <= 2; i++) 
		{
			PlayerData.Instance.AddItemNum (FullLevelGiftData.Instance.GetItemType (i), FullLevelGiftData.Instance.GetGiftCount (i));
		}
		// After both gifts are granted, the max-level id is stored and Init reloads the panel from
		// it.
		PlayerData.Instance.UpdateModelState(maxModelId);
		Init(maxModelId);
	}
	
	private void PayVersionSetting()
	{
		// Only in the pay version does the full-level button become clickable or not, with its
		// label switching between two texts. Otherwise both are left as they are.
		if (PlayerData.Instance.GetPayVersionEnable())
		{
            if (!PayJsonData.Instance.GetIsActivedState(PayJsonType.OneKeyToFullLevel))
            {
                FullLevelBtnCollider.enabled = false;
                FullLevelText.text = "满级奖励";
            }
            else
            {
                FullLevelBtnCollider.enabled = true;
                FullLevelText.text = "一键满级";
            }
		}
	}
	
	private void UpgradeOnClick()
	{
		// The check uses the stored next-level cost. A type other than Coin or Jewel without
		// enough items does nothing.
		if (upgradeCount > PlayerData.Instance.GetItemNum(upgradeType))
		{
			if (upgradeType == PlayerData.ItemType.Coin)
			{
				GiftBox.Instance.Show(GiftType.CoinGift, GiftBoxCallBack);
			}
			else if (upgradeType == PlayerData.ItemType.Jewel)
			{
				GiftBox.Instance.Show(GiftType.JewelGift, GiftBoxCallBack);
			}
		}
		else
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
			PlayerData.Instance.ReduceItemNum(upgradeType, upgradeCount);
			SetPlayerData();
		}
	}
	
	private void SetPlayerData()
	{
		// The increment must come first so the saved state, the refreshed panel and the event all
		// use the new level.
		modelId++;
		PlayerData.Instance.UpdateModelState(modelId);
		Init(modelId);
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Player_Upgrade,"角色升级", ModelData.Instance.GetName(modelId) + "_" + modelId.ToString());
	}
	
	private void GiftBoxCallBack()
	{
		SetPlayerData();
	}
	
	public void UpgradeToFullLevelOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CoinCollision);
		AudioManger.Instance.PlaySound(AudioManger.SoundName.MagnetBlink);
		OneKeyFullLevelBox.Instance.InitData(modelId, this);
		UIController.Instance.Show(UIBoxType.OneKeyFullLevelBox);
	}
	
	public void UpgradeToFullLevelCallBack(string result)
	{
		if (result.CompareTo("Success")==0)
		{
			OneKeyFullLevelBox.Instance.Hide();
			UpgradeToFullLevel();
			// modelId here is already maxModelId, since UpgradeToFullLevel reran Init with it.
			CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_OneKeyFullLevel,"角色满级", ModelData.Instance.GetName(modelId) + "_" + modelId.ToString());
		}
		else
		{
			Debug.Log("支付失败");
		}
	}
}
