/*
 * Holds one role slot's portrait sprite and selection highlight, which RoleRelayBox sets.
 */
using UnityEngine;

public class RoleItemData : MonoBehaviour 
{
	public tk2dSprite RoleSprite;
	public GameObject SelectSprite;

	public void SetRoleSprite(string roleName)
	{
		RoleSprite.SetSprite (roleName);
	}

	public void SetSelectSprite(bool flag)
	{
		SelectSprite.SetActive (flag);
	}
}
