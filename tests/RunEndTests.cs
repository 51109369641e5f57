using UnityEngine;
using Xunit;

public class RunEndTests
{
	private static int Coin { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin); } }
	private static int Jewel { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel); } }

	/// <summary>
	/// A run of level 1 on a fresh save, past the new player's run and the upgrade guide, and past
	/// what prepare changes.
	/// </summary>
	private static void StartRun(System.Action prepare = null)
	{
		GameRun.StartRun(1, () =>
		{
			PlayerData.Instance.SetShowUpgradeGuide(false);
			if (prepare != null)
			{
				prepare();
			}
		});
	}

	private static bool Shown(string box)
	{
		return GameObject.Find(box) != null;
	}

	/// <summary>
	/// A hit that takes all the power; the box comes up two seconds after the fall.
	/// </summary>
	private static void Die()
	{
		GameData.Instance.ReducePlayerPower(GameData.Instance.PlayerPower);
		EngineLoop.Run(2.5f);
		Assert.True(GameData.Instance.IsDead);
		Assert.True(Shown("RebornBox"));
	}

	private static void AssertRunsOn()
	{
		Assert.False(GameData.Instance.IsDead);
		Assert.False(GameData.Instance.IsPause);
		float distance = GameData.Instance.RunDistance;
		EngineLoop.Run(0.5f);
		Assert.True(GameData.Instance.RunDistance > distance);
	}

	[Fact]
	public void AFallIsRebornFreeWithTheGuideTheFirstTimeThenOnlyOncePaid()
	{
		StartRun();

		Die();
		Assert.True(Shown("RebornGuide"));
		GameRun.Tap("RebornGuide", "RebornOnClick");
		Assert.False(Shown("RebornBox"));
		Assert.False(PlayerData.Instance.GetShowRebornGuide());
		AssertRunsOn();

		Die();
		Assert.False(Shown("RebornGuide"));
		Assert.True(RebornBox.Instance.TipText.gameObject.activeSelf);
		GameRun.Tap("RebornBox", "RebornOnClick");
		Assert.Equal("Pay 13", PayBuild.PayBuildPayManage.LastRequest);
		Assert.True(GameData.Instance.IsDead);
		Assert.True(Shown("RebornBox"));
		try
		{
			PayBuild.PayBuildPayManage.TestAnswer = "Success";
			GameRun.Tap("RebornBox", "RebornOnClick");
		}
		finally
		{
			PayBuild.PayBuildPayManage.TestAnswer = PayBuild.PayBuildPayManage.NotPaid;
		}
		AssertRunsOn();
	}

	/// <summary>
	/// Xiao Bai's own skill is one free reborn a run: its box shows no pay tip.
	/// </summary>
	[Fact]
	public void AFreeRebornShowsNoPayTip()
	{
		StartRun(() =>
		{
			PlayerData.Instance.SetShowRebornGuide(false);
			PlayerData.Instance.SetSelectedModel(501);
		});

		Die();
		Assert.Equal("免费复活", RebornBox.Instance.BuyText.text);
		Assert.False(RebornBox.Instance.TipText.gameObject.activeSelf);
		GameRun.Tap("RebornBox", "RebornOnClick");
		AssertRunsOn();
	}

	/// <summary>
	/// The relay character runs on after a fall, and the HUD shows it: its head, its power limit and
	/// its own skill.
	/// </summary>
	[Fact]
	public void ARelayHandsTheRunAndTheHudToTheRelayCharacter()
	{
		StartRun(() =>
		{
			PlayerData.Instance.SetShowRebornGuide(false);
			PlayerData.Instance.SetRoleRelaySkillState(true);
		});
		Assert.Equal("100/100", PlayerInfo.Instance.powerCount.text);

		GameData.Instance.ReducePlayerPower(GameData.Instance.PlayerPower);
		EngineLoop.Run(2.5f);
		Assert.True(Shown("RoleRelayBox"));
		EngineLoop.Run(7);
		Assert.False(Shown("RoleRelayBox"));
		int relayModel = PlayerController.Instance.GetRoleModelId();
		Assert.NotEqual(IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()), IDTool.GetModleKind(relayModel));
		float power = ModelData.Instance.GetPower(relayModel);
		Assert.EndsWith("/" + power, PlayerInfo.Instance.powerCount.text);
		Assert.Equal(ModelData.Instance.GetPlayerIcon(relayModel), PlayerInfo.Instance.playerIcon.spriteName);
		Assert.Equal(ModelData.Instance.GetPlayerIcon(relayModel), MissionState.Instance.AotemanIcon.spriteName);
		string skill = PlayerData.Instance.GetPlayerSkillNameByModelId(relayModel) + PlayerData.Instance.GetPlayerSkillLevel(relayModel, PlayerData.SkillItemType.OwnSkill);
		Assert.Equal(PlayerSkillData.Instance.GetIconName(skill), PlayerUI.Instance.OwnSkillItemData.IconSprite.spriteName);
		AssertRunsOn();
	}

	[Fact]
	public void TheBackKeyPausesTheRunAndResumeGoesOnAfterTheCountdown()
	{
		StartRun();

		Input.SimulateKeyDown(KeyCode.Escape);
		EngineLoop.Frame();
		Assert.True(Shown("PauseBox"));
		Assert.True(GameData.Instance.IsPause);
		float distance = GameData.Instance.RunDistance;
		EngineLoop.Run(1);
		Assert.Equal(distance, GameData.Instance.RunDistance);

		// The countdown runs some 2.6 seconds from the tap, which itself takes a second.
		GameRun.Tap("PauseBox", "ResumeBtnOnClick");
		EngineLoop.Run(1.3f);
		Assert.True(Shown("GameResumeBox/NumberText"));
		Assert.Equal(distance, GameData.Instance.RunDistance);
		EngineLoop.Run(0.8f);
		Assert.False(Shown("GameResumeBox/NumberText"));
		AssertRunsOn();
	}

	/// <summary>
	/// The third star of level 1's coin goal wins it: the result credits the coins, saves the stars
	/// and the level reached, opens the endless mode and, on this first pass, four boxes of the
	/// three-star row; the level map then shows the new star total.
	/// </summary>
	[Fact]
	public void AWonLevelSavesItsStarsAndRewardsAndTheMapShowsTheNewTotal()
	{
		StartRun();
		PlayerController.Instance.StartInvincible(30);

		GameData.Instance.CollectCoin += 150;
		Assert.Equal(3, MissionState.Instance.MissionAlreadyGet);
		// The win comes 1.5 seconds after the star, the result 3.5 seconds later, counting up for 1.
		EngineLoop.Run(6.5f);
		Assert.True(GameData.Instance.isWin);
		Assert.True(Shown("ScoreBox/ScoreXunBaoBox"));
		Assert.Equal(Coin.ToString(), GameRun.Find<EasyFontTextMesh>("ScoreXunBaoBox/coinText").text);
		Assert.True(Coin >= 150);
		Assert.Equal(3, PlayerData.Instance.GetLevelStarState(1));
		Assert.Equal(3, PlayerData.Instance.GetLevelStarCount());
		Assert.Equal(1, PlayerData.Instance.GetCurrentChallengeLevel());
		Assert.True(PlayerData.Instance.GetIsUnlockWuJinState());
		Assert.True(Shown("UnLockWuJinBox"));

		int coin = Coin;
		GameRun.Tap("ScoreXunBaoBox", "OpenRewardBtnOnClick");
		Assert.Equal(coin + 800, Coin);
		Assert.Equal(5, Jewel);
		Assert.True(PlayerData.Instance.CheckInRewardGiftGetedLevel(1));
		EngineLoop.Run(0.1f);
		Assert.True(Shown("GameRewardBox"));
		GameRun.Tap("GameRewardBox", "SureBtnOnClick");
		// Closed by its close button instead, the box gives the back key back too.
		GameRewardBox.Instance.Show();
		GameRun.Tap("GameRewardBox", "Back");
		Assert.True(GameBackClickManage.Instance.AndroidBackKeyEnable);

		GameRun.Tap("ScoreXunBaoBox", "CloseOnClick");
		Assert.Equal("UIScene", Application.loadedLevelName);
		Assert.Equal("3/20", GameRun.Find<EasyFontTextMesh>("DuplicateBox/starCountText").text);
		PlayerData.Instance.Refresh();
		Assert.Equal(3, PlayerData.Instance.GetLevelStarCount());
		Assert.Equal(coin + 800, Coin);
	}

	/// <summary>
	/// A fall in the 1.5 seconds between the third star and the win ends the run through the reborn
	/// box alone, and pays the run's coins once.
	/// </summary>
	[Fact]
	public void AFallBeforeTheWinEndsTheRunOnce()
	{
		StartRun(() => PlayerData.Instance.SetShowRebornGuide(false));

		GameData.Instance.CollectCoin += 150;
		Die();
		EngineLoop.Run(4);
		Assert.False(GameData.Instance.isWin);
		Assert.False(Shown("ScoreBox/ScoreXunBaoBox"));

		GameRun.Tap("RebornBox", "CloseOnClick");
		EngineLoop.Run(1);
		Assert.Equal(Coin.ToString(), GameRun.Find<EasyFontTextMesh>("ScoreXunBaoBox/coinText").text);
	}

	/// <summary>
	/// Level 5's goal is to hit few obstacles: its stars start earned and go as the hits pass the
	/// thresholds; coins, another goal's counter, leave them, and the level is not won.
	/// </summary>
	[Fact]
	public void OnlyTheLevelsOwnGoalMovesItsStars()
	{
		GameRun.StartRun(5);
		PlayerController.Instance.StartInvincible(30);
		Assert.Equal(3, MissionState.Instance.MissionAlreadyGet);

		GameData.Instance.CollectCoin += 500;
		Assert.Equal(3, MissionState.Instance.MissionAlreadyGet);
		GameData.Instance.ColliderCountCount += 2;
		Assert.Equal(2, MissionState.Instance.MissionAlreadyGet);
		GameData.Instance.ColliderCountCount += 2;
		Assert.Equal(1, MissionState.Instance.MissionAlreadyGet);
		GameData.Instance.ColliderCountCount += 2;
		Assert.Equal(0, MissionState.Instance.MissionAlreadyGet);
		EngineLoop.Run(2);
		Assert.False(GameData.Instance.isWin);
	}
}
