/*
 * Collects any item-tagged object the collider touches by calling its GetItem.
 */
using UnityEngine;

/// <summary>
/// 太空物品检测器
/// </summary>
public class SpaceItemTypeCheck : MonoBehaviour
{

	void OnTriggerEnter (Collider col)
	{
		if (col.CompareTag ("Item")) { 
			SpaceItemBase itemBase = col.GetComponent<SpaceItemBase> (); 
			itemBase.GetItem ();
		}
	}
}
