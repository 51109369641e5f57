/*
 * When a collider tagged Item enters this trigger, it is collected through its ObstacleBase
 * GetItem, unless its name or itemType is on ItemBaseConst's excluded lists.
 */
using UnityEngine;

public class ReduceHideItem : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			ObstacleBase obstacle = col.GetComponent<ObstacleBase>();
			if (obstacle != null && !ItemBaseConst.CannotChangeItems.Contains(obstacle.name) && !ItemBaseConst.CannotChangeItemTypes.Contains(obstacle.itemType))
			{
				obstacle.GetItem();
			}
		}
	}
}
