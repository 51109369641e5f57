/*
 * Fills the role detail panel for one id and routes its two buttons. A level of 0 means the role
 * is not yet summoned, so its texts come from the next id and the upgrade button opens the wake-up
 * box. Otherwise the button opens the upgrade part in place.
 */
using UnityEngine;

public class SelectPart : MonoBehaviour
{
	public EasyFontTextMesh nameText;
	public EasyFontTextMesh levelText;
	public EasyFontTextMesh descText;
	public ModelBox modelBox;
	public UpgradePart upgradePart;
	public tk2dTextMesh topRecordText;
	public EasyFontTextMesh UpgradeTipText;
	public EasyFontTextMesh UpgradeText;

	private int modelId;
	private int showModelId;
	private int level;
	private int maxLevel;
	private int upgradeCount;
	private string upgradeType;

	public void Init(int modelId)
	{
		this.modelId = modelId;
		level = IDTool.GetLevel(this.modelId);
		if (level == 0)
		{
			showModelId = modelId + 1;
		}
		else
		{
			showModelId = modelId;
		}
		
		nameText.text = ModelData.Instance.GetName(showModelId);
		levelText.text = ModelData.Instance.GetName(showModelId) + " LV." + ModelData.Instance.GetLevel(showModelId);
		descText.text = ModelData.Instance.GetDescription(showModelId);
		topRecordText.text = PlayerData.Instance.GetWuJinHighestScroe().ToString();
		maxLevel = ModelData.Instance.GetMaxLevel(showModelId);
		// The button label follows the level. The tip shows the levels left, so level 2 of 5 shows
		// 3, and it is hidden at level 0 and at max level.
		if (level == 0)
		{
			UpgradeTipText.gameObject.SetActive(false);
			UpgradeText.text = "召唤";
		}
		else if (level < maxLevel)
		{
			UpgradeTipText.gameObject.SetActive(true);
			UpgradeText.text = "升级";
			UpgradeTipText.text = (maxLevel - level).ToString();
		}
		else
		{
			UpgradeTipText.gameObject.SetActive(false);
			UpgradeText.text = "满级";
		}
		// Stopping first keeps a previous display sound from overlapping the new one.
		AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterDisplay);
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CharacterDisplay,modelId);
	}
	
	private void UpgradeOnClick()
	{	
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);	
		if (level==0)
		{
			// Passes the raw modelId, because the wake-up box adds the 1 itself, matching
			// showModelId here.
			PlayerWakeUpBox.Instance.InitData(modelId);
			UIController.Instance.Show(UIBoxType.PlayerWakeUpBox);
		}
		else 
		{
			upgradePart.Init(modelId);
			modelBox.ChangeToUpgradePart();
		}
	}
	
	private void SkillBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		PlayerSkillBox.Instance.InitData(modelId);
		UIController.Instance.Show(UIBoxType.PlayerSkillBox);
	}
}
