using UnityEngine;

/// <summary>
/// Trigger volume that collects any item it touches unless the item's name or type is on the
/// ItemBaseConst exclusion lists.
/// </summary>
public class ReduceHideItem : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			// A collider tagged Item without an ObstacleBase is ignored.
			ObstacleBase component = col.GetComponent<ObstacleBase>();
			if (component != null && !ItemBaseConst.CannotChangeItems.Contains(component.name) && !ItemBaseConst.CannotChangeItemTypes.Contains(component.itemType))
			{
				component.GetItem();
			}
		}
	}
}
