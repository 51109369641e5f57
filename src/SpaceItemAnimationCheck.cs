/*
 * Plays the animation of each Item-tagged collider entering this trigger, through its
 * SpaceItemBase.
 */
using UnityEngine;

public class SpaceItemAnimationCheck : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			col.GetComponent<SpaceItemBase>().PlayItemAnimation();
		}
	}
}
