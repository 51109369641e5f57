/*
 * Starts an item's absorb animation toward this object whenever an item-tagged collider enters.
 */
using UnityEngine;

/// <summary>
/// 太空磁铁
/// </summary>
public class SpaceMagnetCheck : MonoBehaviour
{

	void OnTriggerEnter (Collider col)
	{
		if (col.CompareTag ("Item")) { 
			SpaceItemBase itemBase = col.GetComponent<SpaceItemBase> (); 

			//磁铁碰到道具 执行动画
			itemBase.UseAbsorbAnim (this.transform);
		}
	}
}
