using System;
using UnityEngine;
using Xunit;

public class LevelScreenTests
{
	private static int Coin { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin); } }
	private static int Jewel { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel); } }
	private static int Strength { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Strength); } }

	/// <summary>
	/// Starts on a save that prepare has changed, and goes from the main interface through the
	/// character screen to the level screen.
	/// </summary>
	private static void OpenLevelScreen(Action prepare)
	{
		string folder = GameRun.Start();
		prepare();
		PlayerData.Instance.SaveData();
		GameRun.Start(saveFolder: folder);
		// A launch shows the saved character first (past level 5 a later visit may show another).
		PayVersionController.firstEnterGame = true;
		GameRun.Tap("MainInterface", "StartGameOnClick");
		GameRun.Tap("ModelBox", "StartGameOnClick");
	}

	[Fact]
	public void ChallengingALevelSpendsItsStaminaAndLoadsTheRun()
	{
		OpenLevelScreen(() => { });

		GameRun.Tap("DuplicateBox/itemParent/DuplicateItem0", "OnClick");
		// Closed and opened again while it slides out, the box stays open.
		LevelInfoBoxControl.Instance.SendMessage("CloseBtOnClick");
		GameRun.Tap("DuplicateBox/itemParent/DuplicateItem0", "OnClick");
		Assert.Equal(UIBoxType.LevelInfoBox, UIController.Instance.curBoxType);
		// A second tap while the "-N" label rises charges nothing more.
		LevelInfoBoxControl.Instance.SendMessage("ChallengeBtnOnClick");
		GameRun.Tap("LevelInfoBox", "ChallengeBtnOnClick");

		Assert.Equal(10 - LevelData.Instance.GetUseStrength(1), Strength);
		Assert.Equal(1, PlayerData.Instance.GetSelectedLevel());
		Assert.Equal("PlayGameScene", Application.loadedLevelName);
	}

	/// <summary>
	/// Level 10 is done and the section from level 11 is locked; the purse holds 5000 coins and 20
	/// jewels. The stars open it free once there are enough; each missing star costs 500 coins (at
	/// most 5000) or 2 jewels, and a price above the purse opens the gift box instead.
	/// </summary>
	[Theory]
	[InlineData("StarBtnOnClick", 20, 5000, 20, true)]
	[InlineData("CoinBtnOnClick", 8, 0, 20, true)]
	[InlineData("JewelBtnOnClick", 12, 5000, 4, true)]
	[InlineData("JewelBtnOnClick", 8, 5000, 20, false)]
	public void ALockedSectionOpensForStarsOrItsPriceInCoinsOrJewels(string button, int stars, int coinAfter, int jewelAfter, bool opened)
	{
		OpenLevelScreen(() =>
		{
			int[] starState = new int[10];
			for (int i = 0; i < 10; i++)
			{
				starState[i] = stars / 10 + (i < stars % 10 ? 1 : 0);
			}
			PlayerData.Instance.SetLevelStarState(starState);
			PlayerData.Instance.SetLevelStarCount(stars);
			PlayerData.Instance.SetCurrentChallengeLevel(10);
			PlayerData.Instance.SetItemNum(PlayerData.ItemType.Coin, 5000);
			PlayerData.Instance.SetItemNum(PlayerData.ItemType.Jewel, 20);
		});
		Assert.False(DuplicateBoxManage.Instance.duplicateItemList[10].lightLoveSprite.activeSelf);

		GameRun.Tap("DuplicateBox/itemParent/LockLevelItem0", "LockBtnOnClick");
		// Closed and opened again while it slides out, the box stays open.
		LockLevelBox.Instance.SendMessage("CloseBtnOnClick");
		GameRun.Tap("DuplicateBox/itemParent/LockLevelItem0", "LockBtnOnClick");
		GameRun.Tap("LockLevelBox", button);
		EngineLoop.Run(1);

		Assert.Equal(coinAfter, Coin);
		Assert.Equal(jewelAfter, Jewel);
		Assert.Equal(opened, !PlayerData.Instance.GetLockLevelState(0));
		Assert.Equal(opened, DuplicateBoxManage.Instance.duplicateItemList[10].lightLoveSprite.activeSelf);
		Assert.Equal(opened ? UIBoxType.DuplicateBox : UIBoxType.GiftBox, UIController.Instance.curBoxType);
	}

	[Fact]
	public void StaminaIsBoughtWithCoinsAndShortCoinsOpenTheCoinGift()
	{
		OpenLevelScreen(() => PlayerData.Instance.SetItemNum(PlayerData.ItemType.Coin, StrengthBuyData.Instance.GetCost(1)));

		GameRun.Tap("DuplicateBox", "AddStrengthBtnOnClick");
		GameRun.Tap("StrengthBox/content/StrengthItem(Clone)", "BuyStrengthByCoin");
		Assert.Equal(0, Coin);
		Assert.Equal(10 + StrengthBuyData.Instance.GetStrengthAdd(1), Strength);

		GameRun.Tap("StrengthBox/content/StrengthItem(Clone)", "BuyStrengthByCoin");
		Assert.Equal(UIBoxType.GiftBox, UIController.Instance.curBoxType);
	}
}
