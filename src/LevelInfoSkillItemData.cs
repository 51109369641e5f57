using UnityEngine;

/// <summary>
/// One boost slot in LevelInfoBoxControl. A tap switches the boost on or off. A boost the player
/// owns uses one item; otherwise its coin or gem cost is added to the box's UseCoinCount or
/// UseJewelCount, and it switches on only while the balance covers all selected costs. The box
/// charges the selected boosts when the level starts.
/// </summary>
public class LevelInfoSkillItemData : MonoBehaviour
{
	public EasyFontTextMesh DescName;
	public tk2dSprite IconSprite;
	public tk2dTextMesh CountText;
	public tk2dSprite CostIconSprite;
	public tk2dTextMesh CostCountText;
	public GameObject SelectSprite;

	private LevelInfoBoxControl levelInfoBox;
	private PlayerData.ItemType itemType;
	private PlayerData.ItemType costType;
	private int costCount;
	private bool isOpen;

	public void SetLevelData(LevelInfoBoxControl levelInfoBox)
	{
		this.levelInfoBox = levelInfoBox;
	}

	public void SetDescName(string name)
	{
		DescName.text = name;
	}

	public void SetItemType(PlayerData.ItemType itemType)
	{
		this.itemType = itemType;
	}

	public PlayerData.ItemType GetItemType()
	{
		return itemType;
	}

	public void SetIconSprite(string iconName)
	{
		IconSprite.SetSprite(iconName);
	}

	/// <summary>
	/// Shows how many of this boost the player owns.
	/// </summary>
	public void SetCountText()
	{
		CountText.text = "X" + PlayerData.Instance.GetItemNum(itemType);
	}

	public void SetCostType(PlayerData.ItemType costType)
	{
		this.costType = costType;
	}

	public PlayerData.ItemType GetCostType()
	{
		return costType;
	}

	public void SetCostCount(string iconName, int count)
	{
		costCount = count;
		CostIconSprite.SetSprite(iconName);
		CostCountText.text = count.ToString();
	}

	public int GetCostCount()
	{
		return costCount;
	}

	/// <summary>
	/// Sets the flag and the selected mark only; the box resets its cost totals itself when it opens.
	/// </summary>
	public void SetOpenState(bool isOpen)
	{
		this.isOpen = isOpen;
		SelectSprite.SetActive(isOpen);
	}

	public bool GetOpenFlag()
	{
		return isOpen;
	}

	private void OnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		bool isOwned = PlayerData.Instance.GetItemNum(itemType) > 0;
		if (isOpen)
		{
			if (!isOwned)
			{
				AddUseCount(-costCount);
			}
			SetOpenState(false);
			return;
		}
		if (!isOwned)
		{
			if (PlayerData.Instance.GetItemNum(costType) < GetUseCount() + costCount)
			{
				if (costType == PlayerData.ItemType.Coin)
				{
					GiftBox.Instance.Show(GiftType.CoinGift, null);
				}
				else if (costType == PlayerData.ItemType.Jewel)
				{
					GiftBox.Instance.Show(GiftType.JewelGift, null);
				}
				return;
			}
			AddUseCount(costCount);
		}
		SetOpenState(true);
	}

	/// <summary>
	/// What the other selected boosts already spend of this boost's cost type.
	/// </summary>
	private int GetUseCount()
	{
		if (costType == PlayerData.ItemType.Coin)
			return levelInfoBox.UseCoinCount;
		if (costType == PlayerData.ItemType.Jewel)
			return levelInfoBox.UseJewelCount;
		return 0;
	}

	private void AddUseCount(int count)
	{
		if (costType == PlayerData.ItemType.Coin)
			levelInfoBox.UseCoinCount += count;
		else if (costType == PlayerData.ItemType.Jewel)
			levelInfoBox.UseJewelCount += count;
	}
}
