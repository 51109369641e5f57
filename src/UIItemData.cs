using UnityEngine;

/// <summary>
/// One power-up button of the run's HUD: its icon, the clipped copy of the icon that PlayerInfo
/// uses as the own skill's charge gauge, and the owned count that PlayerUI keeps up to date.
/// </summary>
public class UIItemData : MonoBehaviour
{
	public tk2dSprite IconSprite;
	public tk2dClippedSprite ClippedSprite;
	public tk2dTextMesh NumberText;

	public void Init(PlayerData.ItemType itemType)
	{
		SetNumberText(PlayerData.Instance.GetItemNum(itemType));
	}

	public void SetNumberText(int num)
	{
		NumberText.text = "x" + num;
	}
}
