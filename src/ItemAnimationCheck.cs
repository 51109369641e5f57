using UnityEngine;

/// <summary>
/// Trigger volume ahead of the runner, across the road: each run item it reaches starts its
/// PlayItemAnimation (a moving obstacle sets off towards the runner, props start their effects).
/// </summary>
public class ItemAnimationCheck : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			col.GetComponent<ItemBase>().PlayItemAnimation();
		}
	}
}
