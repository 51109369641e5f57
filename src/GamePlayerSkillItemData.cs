/*
 * Holds one skill slot's view: it keeps the slot's item type and sets its icon and count text.
 */
using UnityEngine;

public class GamePlayerSkillItemData : MonoBehaviour 
{
	#region Variable

	public tk2dSprite IconSprite;
	public tk2dTextMesh CountText;

	private PlayerData.ItemType itemType;

	#endregion
	#region Public Function

	public void SetItemType(PlayerData.ItemType itemType)
	{
		this.itemType = itemType;
	}

	public void SetIconSprite(string iconName)
	{
		IconSprite.SetSprite(iconName);
		// The scale is set again after each sprite change, so every icon draws at 80% size.
		IconSprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
	}

	public void SetCountText(int count)
	{
		// The count shows as "X" followed by the number, e.g. X3.
		CountText.text = "X" + count;
	}
	#endregion
}
