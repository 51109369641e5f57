using UnityEngine;

/// <summary>
/// One achievement row in AchievementBox: text, progress, reward and a claim button that shows only
/// while the reward can be claimed.
/// </summary>
public class AchievementItem : MonoBehaviour
{
	public EasyFontTextMesh DescText;
	public EasyFontTextMesh ProgressText;
	public tk2dSprite RewardIcon;
	public EasyFontTextMesh RewardCountText;
	public GameObject GetBtn;
	public GameObject AlreadyGetSprite;

	private bool isMeiRi;
	private int index;

	/// <summary>
	/// index is the achievement's place in the daily or the total id list.
	/// </summary>
	public void Init(bool isMeiRi, int index)
	{
		this.isMeiRi = isMeiRi;
		this.index = index;
		int id = AchievementCheckManage.Instance.GetIds(isMeiRi)[index];
		int target = AchievementData.Instance.GetTargetCount(id);
		PlayerData.ItemType rewardType = AchievementData.Instance.GetRewardType(id);

		DescText.text = AchievementData.Instance.GetDesc(id);
		ProgressText.text = (int)AchievementCheckManage.Instance.GetState(isMeiRi, index) + "/" + target;
		RewardIcon.SetSprite(RewardData.Instance.GetIconNameByItemType(rewardType));
		RewardCountText.text = "X" + AchievementData.Instance.GetRewardCount(id);

		GetBtn.SetActive(AchievementCheckManage.Instance.IsCanGet(isMeiRi, index));
		AlreadyGetSprite.SetActive(AchievementCheckManage.Instance.IsAlreadyGet(isMeiRi, index));
	}

	private void GetBtnOnClick()
	{
		AchievementBox.Instance.GetAward(isMeiRi, index);
	}
}
