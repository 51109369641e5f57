using UnityEngine;
using System.Collections;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// A pooled goal icon that pops up over the runner and flies to the goal panel each time the goal
/// count grows, then goes back to "ItemPool". Positions are in the UI space that CollectEffect uses.
/// </summary>
public class UIMissinAnim : MonoBehaviour
{
	public tk2dSprite IconSprite;

	private Vector3 startPos = new Vector3(0, -100, 0);
	private Vector3 endPos;

	public void Anim(Vector3 endPos, string iconName)
	{
		this.endPos = endPos;
		IconSprite.SetSprite(iconName);
		StartCoroutine("FlyEffect");
	}

	/// <summary>
	/// Grows in for 0.2 s, then flies and shrinks for 0.5 s; the icon is recycled 0.7 s after Anim.
	/// </summary>
	IEnumerator FlyEffect()
	{
		transform.DOKill();
		transform.position = startPos;
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, 0.2f);
		yield return new WaitForSeconds(0.2f);

		transform.DOMove(endPos, 0.5f).SetEase(Ease.OutQuad);
		transform.DOScale(Vector3.one * 0.5f, 0.5f);
		yield return new WaitForSeconds(0.5f);

		PoolManager.Pools["ItemPool"].Despawn(transform);
	}
}
