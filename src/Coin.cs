using UnityEngine;

/// <summary>
/// 金币: the run's plain coin, worth one coin times the coin multiple. The "Coin" prefab of the
/// item pool carries it (road groups and MagicGiftController spawn it by that name).
/// </summary>
public class Coin : PropsBase
{
	/// <summary>
	/// 获取物体
	/// </summary>
	public override void GetItem()
	{
		HideObj();
		GameData.Instance.CollectCoin += GameData.Instance.CoinMultiple * 1;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Get, 101);
	}
}
