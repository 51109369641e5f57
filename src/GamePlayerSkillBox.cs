/*
 * Fills the skill slots from ConversionCenterData, one slot per data row, each showing the target
 * item's icon and the player's current count of it.
 */
using UnityEngine;

public class GamePlayerSkillBox : MonoBehaviour 
{
	#region Variable

	public Transform PlayerSkillList;

	#endregion


	#region Public Function

	public void Init()
	{
		// Rows are numbered from 1, and row i fills the child named "SkillItem" + i, so the list
		// needs one such child per row. Each row's item type text must name a PlayerData.ItemType
		// member, or Enum.Parse throws.
		int itemDesCount = ConversionCenterData.Instance.GetDataRow();
		for(int i = 1; i <= itemDesCount; i++)
		{
			GamePlayerSkillItemData item = PlayerSkillList.FindChild("SkillItem" + i).GetComponent<GamePlayerSkillItemData>();
			PlayerData.ItemType itemType = (PlayerData.ItemType)System.Enum.Parse(typeof(PlayerData.ItemType), ConversionCenterData.Instance.GetTargetItemType(i));

			item.SetItemType(itemType);
			item.SetIconSprite(ConversionCenterData.Instance.GetTargetIcon(i));
			item.SetCountText(PlayerData.Instance.GetItemNum(itemType));
		}
	}
	#endregion
}
