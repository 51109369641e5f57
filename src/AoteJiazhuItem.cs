/*
 * Shows one character slot: its icon is the player icon for code id*100+1, and a text object can
 * be turned on or off on demand.
 */
using UnityEngine;

public class AoteJiazhuItem : MonoBehaviour
{
	public tk2dSprite Icon;
	public GameObject text;
	
	public void Init(int id)
	{
		Icon.SetSprite(ModelData.Instance.GetPlayerIcon(id * 100 + 1));
	}
	
	public void SetTextActive(bool isActive)
	{
		text.SetActive(isActive);
	}
}
