/*
 * Shows the character's own skill and upgrades it. InitData reads the skill level for the model id
 * and builds the row key from the skill name plus that level. It fills the texts and icons from
 * PlayerSkillData, and shows the next value, cost and upgrade buttons only below the top level. An
 * upgrade click pays at once when the owned coins or gems cover the cost; otherwise it opens the
 * matching gift box, whose callback finishes the upgrade. SetPlayerData pays, raises the stored
 * level and calls InitData again, so the model id and cost must come from an earlier InitData.
 */
using UnityEngine;

/// <summary>
/// The character's own skill in PlayerSkillBox: its current and next values, an upgrade for coins
/// or gems, and the paid one-key upgrade to the top level. Its rows in PlayerSkillData are keyed by
/// the character's skill name plus level, as OneKeySkillFullLevelBox reads them.
/// </summary>
public class PlayerOwnSkill : MonoBehaviour
{
	/// <summary>
	/// Set in Init, which PlayerSkillBox.Init calls; it stays null until then.
	/// </summary>
	public static PlayerOwnSkill Instance;

	public tk2dSprite iconSprite;
	public EasyFontTextMesh nameText;
	public EasyFontTextMesh descTxt;
	public EasyFontTextMesh curCountText;
	public EasyFontTextMesh nextCountText;
	public tk2dSprite costIconSprite;
	public EasyFontTextMesh costCountText;
	public Transform upgradeBtn;
	public Transform oneKeyFullLevelBtn;
	public Transform starTran;
	public GameObject toSprite;
	public GameObject maxLevelSprite;

	private int modelId;
	private string skillName;
	private string skillId;
	private int curLevel;
	private int maxLevel;
	private int costCount;
	private PlayerData.ItemType costType;

	public void Init()
	{
		Instance = this;
	}

	public void InitData(int modelId)
	{
		this.modelId = modelId;
		skillName = PlayerData.Instance.GetPlayerSkillNameByModelId(modelId);
		curLevel = PlayerData.Instance.GetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill);
		// Each level has its own row: skill name "A" at level 3 gives the key "A3".
		skillId = skillName + curLevel;

		maxLevel = PlayerSkillData.Instance.GetMaxLevel(skillId);
		iconSprite.SetSprite(PlayerSkillData.Instance.GetIconName(skillId));
		iconSprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
		nameText.text = PlayerSkillData.Instance.GetName(skillId);
		descTxt.text = PlayerSkillData.Instance.GetDesc(skillId);
		curCountText.text = PlayerSkillData.Instance.GetUseTime(skillId).ToString();
		// At the top level the cost fields keep their earlier values, but the controls that use
		// them are hidden.
		if (curLevel < maxLevel)
		{
			costCount = PlayerSkillData.Instance.GetCostNum(skillId);
			costType = PlayerSkillData.Instance.GetCostType(skillId);
			nextCountText.gameObject.SetActive(true);
			costIconSprite.gameObject.SetActive(true);
			costCountText.gameObject.SetActive(true);
			upgradeBtn.gameObject.SetActive(true);
			oneKeyFullLevelBtn.gameObject.SetActive(true);
			toSprite.SetActive(true);
			maxLevelSprite.SetActive(false);

			// The parentheses add before concatenating: at level 3 this reads "A4", not "A31".
			nextCountText.text = PlayerSkillData.Instance.GetUseTime(skillName + (curLevel + 1)).ToString();
			costIconSprite.SetSprite(PlayerSkillData.Instance.GetCostIconName(skillId));
			costCountText.text = costCount.ToString();
		}
		else
		{
			nextCountText.gameObject.SetActive(false);
			costIconSprite.gameObject.SetActive(false);
			costCountText.gameObject.SetActive(false);
			upgradeBtn.gameObject.SetActive(false);
			oneKeyFullLevelBtn.gameObject.SetActive(false);
			toSprite.SetActive(false);
			maxLevelSprite.SetActive(true);
		}
		// Star children are named Star0..Star(maxLevel-1), as in CommonSkillItem.
		for (int i = 0; i < maxLevel; i++)
		{
			// With curLevel 2 and maxLevel 5, only stars 0 and 1 show their front.
			starTran.FindChild("Star" + i).FindChild("Front").gameObject.SetActive(i < curLevel);
		}
	}

	private void UpgradeBtnOnClick()
	{
		if (PlayerData.Instance.GetItemNum(costType) < costCount)
		{
			// Any other cost type opens no box and does not upgrade.
			if (costType == PlayerData.ItemType.Coin)
			{
				GiftBox.Instance.Show(GiftType.CoinGift, GiftBoxCallBack);
			}
			else if (costType == PlayerData.ItemType.Jewel)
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

	private void OneKeyFullLevelBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		// The box reads modelId from this field, so it is set before Show.
		OneKeySkillFullLevelBox.Instance.modelId = modelId;
		UIController.Instance.Show(UIBoxType.OneKeySkillFullLevelBox);
	}

	private void SetPlayerData()
	{
		PlayerData.Instance.ReduceItemNum(costType, costCount);
		PlayerData.Instance.SetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill, curLevel + 1);
		// InitData reloads curLevel and skillId, so the event below reports the new level and the
		// new row's name.
		InitData(modelId);

		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Skill_Upgrade, new string[]{"技能升级", PlayerSkillData.Instance.GetName(skillId) + "_" + curLevel});
	}

	/// <summary>
	/// Called when the gift box closes after a purchase; the upgrade then goes ahead.
	/// </summary>
	private void GiftBoxCallBack()
	{
		SetPlayerData();
	}
}
