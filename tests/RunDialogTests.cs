using PathologicalGames;
using UnityEngine;
using Xunit;

public class RunDialogTests
{
	private static int Coin { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin); } }
	private static int Jewel { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel); } }

	private static bool Shown(string box)
	{
		return GameObject.Find(box) != null;
	}


	/// <summary>
	/// Level 4's gift is the run help: a charged bottle offers it instead of power. Its paid side
	/// waits on billing, which does not pay; its free side speeds the runner up.
	/// </summary>
	[Fact]
	public void OnALevelWithAGiftAChargedBottleOffersTheHelpWhoseFreeSideSpeedsTheRunnerUp()
	{
		GameRun.StartRun(4);
		Transform bottle = PoolManager.Pools["ItemPool"].Spawn("KouFeiRedBottle");
		bottle.position = PlayerController.Instance.transform.position + new Vector3(0, 0, 5);
		EngineLoop.Run(0.5f);
		Assert.True(GameData.Instance.IsPause);
		Assert.Equal(GameHelpBoxData.Instance.GetTitle(1), GameRun.Find<EasyFontTextMesh>("GameHelpBox/TitleText").text);

		GameRun.Tap("GameHelpBox", "RightBtnOnClick");
		GameRun.Tap("GameHelpBox", "SureBtnOnClick");
		Assert.True(GameData.Instance.IsPause);
		Assert.True(PlayerData.Instance.GetLevelGiftState(4));

		GameRun.Tap("GameHelpBox", "LeftBtnOnClick");
		GameRun.Tap("GameHelpBox", "SureBtnOnClick");
		Assert.False(GameData.Instance.IsPause);
		Assert.Equal(GameData.Instance.origRunSpeed + GameHelpBoxData.Instance.GetTargetCount(1), GameData.Instance.runSpeed);
		Assert.True(GameData.Instance.isInvincible);
	}

	/// <summary>
	/// With none owned, a power-up costs what BuySkillData asks; with too few jewels the jewel gift
	/// opens instead and nothing starts.
	/// </summary>
	[Fact]
	public void APowerUpNotOwnedIsPaidInJewelsAndWithTooFewTheJewelGiftOpens()
	{
		GameRun.StartRun(1);
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Jewel, 15);

		GameRun.Tap("PlayerUI", "UseFullPowerOnClick");
		Assert.Equal(5, Jewel);
		Assert.True(GameData.Instance.isFullPower);

		GameRun.Tap("PlayerUI", "UseInvincibleOnClick");
		Assert.Equal(5, Jewel);
		Assert.False(GameData.Instance.isInvincible);
		Assert.Equal(GiftData.Instance.GetName((int)GiftType.JewelGift), GameRun.Find<EasyFontTextMesh>("GameGiftBox/TitleText").text);
		Assert.True(GameData.Instance.IsPause);
	}

	/// <summary>
	/// A new player's run opens with the guide's group: each step pauses the run until its swipe,
	/// a wrong swipe is ignored, and the last step's swipe ends the guide, which the save keeps.
	/// </summary>
	[Fact]
	public void TheNewPlayersGuideTakesOnlyTheSwipeItAsksForAndEndsAfterTheLast()
	{
		GameRun.Start("PlayGameScene");
		PlayerController player = PlayerController.Instance;
		NewPlayerGuide guide = NewPlayerGuide.Instance;
		EngineLoop.Run(5);
		Assert.True(guide.GuideObj.activeSelf);
		Assert.True(GameData.Instance.IsPause);

		GameRun.Swipe(-200, 0);
		Assert.True(GameData.Instance.IsPause);
		Assert.Equal(RoadPosition.MainMiddle, player.CurRunRoadPosition);
		GameRun.Swipe(200, 0);
		Assert.False(guide.GuideObj.activeSelf);
		Assert.Equal(RoadPosition.MainRight, player.CurRunRoadPosition);

		// Each step pauses the run until its swipe, so a longer wait ends at the next step.
		EngineLoop.Run(2);
		GameRun.Swipe(20, -200);
		Assert.Equal(PlayerState.Roll, GameData.Instance.CurPlayerState);
		EngineLoop.Run(2);
		GameRun.Swipe(20, 200);
		Assert.Equal(PlayerState.Jump, GameData.Instance.CurPlayerState);
		EngineLoop.Run(2);
		Assert.False(player.isCanTouch);
		GameRun.Swipe(-200, 0);
		Assert.Equal(RoadPosition.MainMiddle, player.CurRunRoadPosition);
		Assert.Equal(0, GameData.Instance.ColliderCountCount);

		EngineLoop.Run(1.1f);
		Assert.True(player.isCanTouch);
		Assert.False(player.newPlayerGuideCheck.activeSelf);
		Application.LoadLevel("UIScene");
		PlayerData.Instance.Refresh();
		Assert.False(PlayerData.Instance.GetNewPlayerState());
	}

	/// <summary>
	/// The pause box's upgrade opens the in-run character screen with the money box; an upgrade is
	/// paid in coins there, and with too few the coin gift opens instead.
	/// </summary>
	[Fact]
	public void TheInRunUpgradeIsPaidInCoinsAndWithTooFewTheCoinGiftOpens()
	{
		GameRun.StartRun(1);
		int price = ModelData.Instance.GetUpgradeCount(102);
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Coin, price + 100);

		GameRun.Tap("PlayerUI", "PauseOnClick");
		GameRun.Tap("PauseBox", "UpgradeOnClick");
		GameRun.Tap("GameUpgradePart", "UpgradeOnClick");
		Assert.Equal(100, Coin);
		Assert.Equal(102, PlayerData.Instance.GetSelectedModel());
		Assert.Equal("LV.2/5", GameRun.Find<EasyFontTextMesh>("GameUpgradePart/levelText").text);
		Assert.Equal("100", GameRun.Find<EasyFontTextMesh>("GameMoneyBox/CoinCountText").text);

		GameRun.Tap("GameUpgradePart", "UpgradeOnClick");
		Assert.Equal(100, Coin);
		Assert.True(Shown("GameGiftBox"));
		Assert.Equal(GiftData.Instance.GetName((int)GiftType.CoinGift), GameRun.Find<EasyFontTextMesh>("GameGiftBox/TitleText").text);
	}
}
