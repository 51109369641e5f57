/*
 * On entering a trigger tagged Item, skips QiangBi items, plays a particle and the Bang sound for
 * obstacles, then calls GetItem.
 */
using UnityEngine;

public class InvincibleCheck : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			ItemBase ib = col.GetComponent<ItemBase>();
			if(ib.GetComponent<QiangBi>() != null)
			{
				return;
			}
			if(ib is ObstacleBase)
			{
				PlayerController.Instance.PlayXieTuiParticle();
				AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang, 101);

			}
			ib.GetItem();
		}
	}
}
