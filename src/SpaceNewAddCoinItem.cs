using UnityEngine;

public class SpaceNewAddCoinItem : SpaceItemBase
{

	private float coinAmount = 0f;

	/// <summary>
	/// 获取道具
	/// </summary>
	public override void GetItem()
	{ 
		AudioManger.Instance.PlaySound (AudioManger.SoundName.GetSycee,101);
		base.GetItem();

		//如果是太空的金币
		SpacePlayerController.Instance.PlayJinBiDaParticle();
		PlayerController.Instance.PlayGetNewPropParticle();

		// Value follows the object name: silver gives 5 and gold 20 times CoinMultiple, so 10 or
		// 40 at multiple 2; any other name adds coinAmount's previous value.
		if (this.name == "SpaceSilverIcon") {
			coinAmount = GameData.Instance.CoinMultiple * 5;

			AudioManger.Instance.PlaySound (AudioManger.SoundName.GetSycee,101);
			GameData.Instance.CollectionQianGuanCount +=1;

		} else if (this.name == "SpaceGoldenIcon") {
			coinAmount = GameData.Instance.CoinMultiple * 20;
			AudioManger.Instance.PlaySound (AudioManger.SoundName.GetSycee,101);
			GameData.Instance.CollectionQianGuanCount +=1;
		}
		HideItem(); 
		GameData.Instance.CollectCoin += coinAmount;
	}
}
