/*
 * Coin item that starts at a random yaw and spins once its animation is requested. When collected
 * it hides itself and adds CoinMultiple coins, for example 2 at multiple 2.
 */
using UnityEngine;
using System.Collections; 

/**金币**/
public class SpaceCoin : SpaceItemBase 
{

	/// <summary>
	/// 随机数
	/// </summary>
	private float startAngle;
	/// <summary>
	/// 是否已播放动画
	/// </summary>
	private bool animated;

	/// <summary>
	/// 旋转速度
	/// </summary>
	private float rotateSpeed = 360;


	public override void Init()
	{
		base.Init();
		if (Application.isPlaying) {
			// The arguments are integers, so the integer overload picks whole degrees from 0 to
			// 179.
			startAngle = Random.Range(0, 180);
			animated = false;
			transform.rotation = Quaternion.Euler (new Vector3 (0, startAngle, 0));
		}
	}

	/// <summary>
	/// 获取物品
	/// </summary>
	public override void GetItem()
	{
		base.GetItem();

		HideItem();

		SpacePlayerController.Instance.PlayJinBiParticle ();
		GameData.Instance.CollectCoin += GameData.Instance.CoinMultiple * 1;
		AudioManger.Instance.PlaySound (AudioManger.SoundName.Get,101);

	}

	/// <summary>
	/// 播放物品动画
	/// </summary>
	public override void PlayItemAnimation()
	{
		// This guard stops repeated requests from stacking spin coroutines. Init is what clears it
		// again.
		if(!animated)
		{
			StartCoroutine("Swing");
			animated = true;
		}
	}
	
	/// <summary>
	/// 物品的摇摆效果
	/// </summary>
	/// <returns>The swing.</returns>
	IEnumerator Swing()
	{
		while (true) {
			transform.Rotate(new Vector3(0, rotateSpeed * Time.fixedDeltaTime, 0));		
			yield return 0;
		}
	}
	 
	/// <summary>
	/// 被收集后恢复之前的状态
	/// </summary>
	public override void Reset()
	{
		StopCoroutine("Swing");
		base.Reset();
	}
}
