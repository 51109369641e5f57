/*
 * Score item whose reward depends on its object name: pink package 100, trophy 500, colour star
 * 200. Each of these also bumps its own collection count.
 */
using UnityEngine;

/// <summary>
/// 太空得分道具
/// </summary>
public class SpaceNewAddScoreItem : SpaceItemBase
{
	private int scoreAmount = 0;

	/// <summary>
	/// 获取道具
	/// </summary>
	public override void GetItem()
	{
		base.GetItem();

        SpacePlayerController.Instance.PlayJiFenParticle ();
		
		// Any other name adds scoreAmount's last value, which is zero until set.
		if (this.name == "SpacePinkPackage") {
			scoreAmount = 100; 
			GameData.Instance.CollectionBaoBaoCount+=1;
		} else if (this.name == "SpaceTrophy") {
			GameData.Instance.CollectionJiangBeiCount+=1;
			scoreAmount = 500;
		} else if (this.name == "SpaceColorStar") {
			GameData.Instance.CaiXingCount += 1;
			scoreAmount = 200;
		}

		AudioManger.Instance.PlaySound (AudioManger.SoundName.GetJifen,101);
		GameData.Instance.ScoreCount += scoreAmount;
		HideItem();
	}
}
