/*
 * Shows the player's item counts as x plus the number, read from PlayerData each time Init is
 * called.
 */
using UnityEngine;

public class ScoreSkillBox : MonoBehaviour 
{
	public tk2dTextMesh doubleCoinText;
	public tk2dTextMesh invincibleText;
	public tk2dTextMesh fullPowerText;
	public tk2dTextMesh protectShieldText;
	public tk2dTextMesh magnetText;

	public void Init()
	{
		SetSkillData ();
	}

	private void SetSkillData()
	{
		doubleCoinText.text = "x" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.MultipleCoin);
		invincibleText.text = "x" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Invincible);
		magnetText.text = "x" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet);
		protectShieldText.text = "x" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield);
		fullPowerText.text = "x" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Invincible);
	}
}
