/*
 * Moves a dropped item to showPos in 0.2 s and waits 0.8 s. It then moves to hidePos over 0.5 s
 * and returns itself to ItemDropManager, about 1.3 s in all.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class ItemDropEffect : MonoBehaviour
{
	private Vector3 hidePos;

	public void ShowEffect(Vector3 showPos, Vector3 hidePos)
	{
		this.hidePos = hidePos;
		base.gameObject.SetActive(true);
		base.transform.DOLocalMove(showPos, 0.2f);
		StartCoroutine("HideEffect");
	}

	private IEnumerator HideEffect()
	{
		yield return new WaitForSeconds(0.8f);
		base.transform.DOLocalMove(hidePos, 0.5f);
		yield return new WaitForSeconds(0.5f);
		Recycle();
	}

	private void Recycle()
	{
		ItemDropManager.Instance.Recycle(base.transform);
	}
}
