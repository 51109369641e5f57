/*
 * On the player's collider, leaving a group's exit trigger removes that group (the trigger's
 * parent), and hitting an enter trigger builds the next group.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 太空的物品组碰撞器
/// </summary>
public class SpaceItemGroupCheck : MonoBehaviour
{
	void OnTriggerEnter (Collider col)
	{
		if (col.CompareTag ("LeaveItemGroupCollider")) {  
			SpaceCreateItemGroupManager.Instance.RemoveItemGroup (col.transform.parent);
		}

		if (col.CompareTag ("EnterItemGroupCollider")) {
			SpaceCreateItemGroupManager.Instance.CreateRandomItemGroup ();
		}
	}
}
