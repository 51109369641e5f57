/*
 * Shows one upgradable skill row. Init reads the player's level for a model and skill type, builds
 * the data key from the type name plus that level, and fills in the icon, description, current and
 * next values, cost and a star bar. UpgradeBtnOnClick either deducts the cost or, when the player
 * is short, opens a coin or jewel gift box whose callback runs the same upgrade. SetPlayerData
 * then saves the level plus one and calls Init again to redraw the row.
 */
using UnityEngine;

public class CommonSkillItem : MonoBehaviour {

	private int modelId;
	private string skillId;

	private int curLevel;
	private int maxLevel;
	private int costCount;

	private PlayerData.SkillItemType itemType;
	private PlayerData.ItemType costType;

	public tk2dSprite iconSprite;
	public EasyFontTextMesh descTxt;
	public EasyFontTextMesh curCountText;
	public EasyFontTextMesh nextCountText;
	public tk2dSprite costIconSprite;
	public EasyFontTextMesh costCountText;
	public Transform upgradeBtn;
	public Transform starTran;
	public GameObject toSprite;
	public GameObject maxLevelSprite;

	public void Init(int id, PlayerData.SkillItemType itemType)
	{
		modelId = id;
		this.itemType = itemType;
		curLevel = PlayerData.Instance.GetPlayerSkillLevel(modelId, itemType);
		// There is one key per level: Invincible at level 2 gives "Invincible2". The next level's
		// value is read the same way with curLevel+1.
		skillId = itemType.ToString() + curLevel;

		maxLevel = PlayerSkillData.Instance.GetMaxLevel(skillId);
		iconSprite.SetSprite(PlayerSkillData.Instance.GetIconName(skillId));
		iconSprite.scale = new Vector3(0.8f,0.8f,0.8f);
		descTxt.text = PlayerSkillData.Instance.GetDesc(skillId);
		// These three types show their use time in seconds with an "s" suffix; the other types
		// show the bare number.
		if(itemType == PlayerData.SkillItemType.Invincible || itemType == PlayerData.SkillItemType.ExtraCoin || itemType == PlayerData.SkillItemType.GoldenBottle)
		{
			curCountText.text = PlayerSkillData.Instance.GetUseTime(skillId)+"s";
		}
		else
		{
			curCountText.text = PlayerSkillData.Instance.GetUseTime(skillId).ToString();
		}
		// costCount and costType are only set below the level cap. At the cap, the upgrade button,
		// cost and next value are hidden and the max-level marker is shown instead.
		if(curLevel < maxLevel)
		{
			costCount = PlayerSkillData.Instance.GetCostNum(skillId);
			nextCountText.gameObject.SetActive(true);
			costIconSprite.gameObject.SetActive(true);
			costCountText.gameObject.SetActive(true);
			upgradeBtn.gameObject.SetActive(true);
			toSprite.SetActive(true);
			maxLevelSprite.SetActive(false);

			costType = PlayerSkillData.Instance.GetCostType(skillId);
			if(itemType == PlayerData.SkillItemType.Invincible || itemType == PlayerData.SkillItemType.ExtraCoin || itemType == PlayerData.SkillItemType.GoldenBottle)
			{
				nextCountText.text = PlayerSkillData.Instance.GetUseTime(itemType.ToString()+(curLevel+1))+"s";
			}
			else
			{
				nextCountText.text = PlayerSkillData.Instance.GetUseTime(itemType.ToString()+(curLevel+1)).ToString();
			}
			costIconSprite.SetSprite(PlayerSkillData.Instance.GetCostIconName(skillId));
			costCountText.text = PlayerSkillData.Instance.GetCostNum(skillId).ToString();
		}
		else
		{
			nextCountText.gameObject.SetActive(false);
			costIconSprite.gameObject.SetActive(false);
			costCountText.gameObject.SetActive(false);
			upgradeBtn.gameObject.SetActive(false);
			toSprite.SetActive(false);
			maxLevelSprite.SetActive(true);
		}
		// Expects children Star0..Star{maxLevel-1} under starTran, each with a Front child. For
		// example, level 3 of 5 lights Star0–Star2 and dims Star3 and Star4.
		for(int i=0; i<maxLevel; i++)
		{
			if(i < curLevel)
			{
				starTran.FindChild("Star" + i).FindChild("Front").gameObject.SetActive(true);
			}
			else
			{
				starTran.FindChild("Star" + i).FindChild("Front").gameObject.SetActive(false);
			}
		}
	}
	
	private void UpgradeBtnOnClick()
	{
		// Only Coin and Jewel costs open a gift box when the player is short; any other cost type
		// does nothing.
		if(PlayerData.Instance.GetItemNum(costType) < costCount)
		{
			if(costType == PlayerData.ItemType.Coin)
			{
				GiftBox.Instance.Show(GiftType.CoinGift, GiftBoxCallBack);
			}
			else if(costType == PlayerData.ItemType.Jewel)
			{
				GiftBox.Instance.Show(GiftType.JewelGift, GiftBoxCallBack);
			}
		}
		else
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, 101);

			SetPlayerData();
		}
	}

	private void SetPlayerData()
	{
		PlayerData.Instance.ReduceItemNum(costType, costCount);
		
		PlayerData.Instance.SetPlayerSkillLevel(modelId, itemType, curLevel + 1);
		// Init re-reads the saved level, so from here on curLevel and skillId describe the new
		// level, and the event reports it.
		Init(modelId, itemType);

		// 收集信息
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Skill_Upgrade, new string[]{"技能升级", PlayerSkillData.Instance.GetName(skillId)+"_"+curLevel});
	}

	private void GiftBoxCallBack()
	{
		SetPlayerData();
	}
}
