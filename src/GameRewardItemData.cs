/*
 * Holds and displays one reward slot. Item type, icon name and count are kept in private fields
 * and mirrored onto the tk2d sprite and text mesh, and the getters return them so another slot can
 * copy them. The remaining methods toggle the selection highlight, swap between the closed box and
 * the revealed content, play particles and choose a box sprite from a star count.
 */
using DG.Tweening;
using UnityEngine;

public class GameRewardItemData : MonoBehaviour
{
	public tk2dTextMesh CountText;

	public tk2dSprite RewardIcon;

	public GameObject SelectedSprite;

	public GameObject RewardContent;

	public GameObject BoxSprite;

	public ParticleSystem SelectedParticle;

	public ParticleSystem RewardParticle;

	private PlayerData.ItemType itemType;

	private string iconName;

	private int rewardCount;

	public void SetCountText(int count)
	{
		this.rewardCount = count;
		// A count of 5 is shown as X5.
		this.CountText.text = "X" + count;
	}

	public int GetRewardCount()
	{
		return this.rewardCount;
	}

	public void SetRewardIcon(string name)
	{
		this.iconName = name;
		this.RewardIcon.SetSprite(name);
		// Reads itemType, so SetItemType must run first. The seven listed power-ups shrink to 0.7
		// and Coin to 0.9; any other type keeps its current scale.
		if (this.itemType == PlayerData.ItemType.Invincible || this.itemType == PlayerData.ItemType.FullPower || this.itemType == PlayerData.ItemType.Magnet || this.itemType == PlayerData.ItemType.ProtectShield || this.itemType == PlayerData.ItemType.MultipleCoin || this.itemType == PlayerData.ItemType.FullSkill || this.itemType == PlayerData.ItemType.CrazyRun)
		{
			this.RewardIcon.scale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		else if (this.itemType == PlayerData.ItemType.Coin)
		{
			this.RewardIcon.scale = new Vector3(0.9f, 0.9f, 0.9f);
		}
	}

	public string GetRewardIcon()
	{
		return this.iconName;
	}

	public void SetItemType(PlayerData.ItemType itemType)
	{
		this.itemType = itemType;
	}

	public PlayerData.ItemType GetItemType()
	{
		return this.itemType;
	}

	public void SetSelectedSprite(bool flag)
	{
		this.SelectedSprite.SetActive(flag);
	}

	public void ShowRewardContent(bool flag)
	{
		this.RewardContent.SetActive(flag);
		this.BoxSprite.SetActive(!flag);
	}

	public void ShowRewardParticle()
	{
		this.RewardParticle.Play();
	}

	public void ShowSelectedParticle()
	{
		this.SelectedParticle.Play();
	}

	public void SetBoxSprite(int starCount)
	{
		// Zero or one star gives the wooden box at 0.9, two silver and three golden at 0.7. Any
		// other value leaves the sprite unchanged.
		switch (starCount)
		{
		case 0:
		case 1:
			this.BoxSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.9f, 0.9f, 0.9f);
			this.BoxSprite.GetComponent<tk2dSprite>().SetSprite("wood_box");
			break;
		case 2:
			this.BoxSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.7f, 0.7f, 0.7f);
			this.BoxSprite.GetComponent<tk2dSprite>().SetSprite("silver_box");
			break;
		case 3:
			this.BoxSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.7f, 0.7f, 0.7f);
			this.BoxSprite.GetComponent<tk2dSprite>().SetSprite("golden_box");
			break;
		}
	}
}
