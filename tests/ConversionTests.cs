/*
 * Signs in past the daily box, then exercises three exchanges: converting held items into
 * power-ups, rejecting a redeem code that fails its check, and spending score on the capsule
 * machine. The spin test predicts its prize by seeding Unity's random generator and repeating the
 * weighted table walk itself. It then reseeds to the same value, so the game's draw lands on the
 * same row.
 */
using UnityEngine;
using Xunit;

public class ConversionTests
{
	static string StartSignedIn()
	{
		string folder = GameRun.Start();
		GameRun.Tap("SigninBox", "OnClick");
		GameRun.Tap("SigninBox", "SureButton");
		return folder;
	}

	[Fact]
	public void ConvertingSpendsTheMaterialForOneTargetAndTheBadgeCountsWhatIsLeft()
	{
		StartSignedIn();
		PlayerData.Instance.SetItemNum("Pear", 23);
		PlayerData.Instance.SetItemNum("Apple", 4);
		GameRun.Tap("MainInterface", "ConversionCenterOnClick");

		GameRun.Tap("Pear", "ConvertBtOnClick");
		GameRun.Tap("Apple", "ConvertBtOnClick");

		// 23 pears become 13 and one shield, so a conversion costs 10. The 4 apples are too few,
		// so they stay and no magnet is made.
		Assert.Equal(13, PlayerData.Instance.GetItemNum("Pear"));
		Assert.Equal(1, PlayerData.Instance.GetItemNum("ProtectShield"));
		Assert.Equal(4, PlayerData.Instance.GetItemNum("Apple"));
		Assert.Equal(0, PlayerData.Instance.GetItemNum("Magnet"));
		// The apple bar's front is 170 wide when full, and here it is expected at 0.4 of that, 68,
		// to three decimals.
		Assert.Equal(170 * 0.4f, GameRun.Find<ProgressBar>("Apple/ProgressBar").BarFront.dimensions.x, 3);
		GameRun.Tap("ConversionCenterBox", "CloseCenterOnClick");
		// The 13 pears left still cover one more 10-pear conversion and the apples cover none, so
		// the badge reads 1.
		Assert.Equal("1", MainInterfaceControl.Instance.TotalConverCount.text);
	}

	[Fact]
	public void ARedeemCodeFailingTheCheckIsRejected()
	{
		StartSignedIn();
		int coin = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
		GameRun.Tap("MainInterface", "SettingBtOnClick");
		GameRun.Tap("SettingBox", "KeyConversionBtOnClick");

		KeyConversionControl.Instance.KeyConversion.Text = "AB12-CD34-EF56-78";
		GameRun.Tap("KeyConversionBox", "SureBtOnClick");

		Assert.True(KeyConversionControl.Instance.DisableKeyHint.gameObject.activeSelf);
		Assert.False(KeyConversionControl.Instance.ShowReward.activeSelf);
		Assert.Null(PlayerData.Instance.GetExchangeCode());
		Assert.Equal(coin, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));

		// The cursor's flash stops while it is hidden.
		TextMesh cursor = KeyConversionControl.Instance.KeyConversion.transform.Find("Cursor").GetComponent<TextMesh>();
		cursor.gameObject.SetActive(false);
		Color hidden = cursor.color;
		// One second of frames passes with the cursor inactive, and its colour must not change.
		EngineLoop.Run(1);
		Assert.Equal(hidden, cursor.color);
	}

	[Fact]
	public void ASpinSpendsItsScoreAndGrantsThePrizeTheTableWeightsPick()
	{
		string folder = StartSignedIn();
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Score, 8888);
		// The score is saved and the game restarted on the same folder, so the new scene starts
		// from the 8888 score.
		PlayerData.Instance.SaveData();
		GameRun.Start(saveFolder: folder);
		GameRun.Tap("MainInterface", "TurnplateBtOnClick");
		Random.InitState(7);
		int roll = Random.Range(0, 100);
		int row = 1;
		// Walks the cumulative weights. With weights 30 then 50 and a roll of 40, row 1 is passed
		// (40 >= 30) and the walk stops at row 2, since 40 < 80.
		for (int sum = TurnplateData.Instance.GetProbability(1); roll >= sum; sum += TurnplateData.Instance.GetProbability(row))
		{
			row++;
		}
		PlayerData.ItemType prize = RewardData.Instance.GetItemType(TurnplateData.Instance.GetRewardId(row));
		int before = PlayerData.Instance.GetItemNum(prize);

		Random.InitState(7);
		GameRun.Tap("NiuDanBox", "ChouJianBtnOnClick");
		// The winning capsule's clip follows its sink from y 12 to y -45, and is restored once it is parked.
		for (int frame = 0; frame < 1000 && !NiuDanMachineBoxControl.Instance.NiuDanRewardContent.activeSelf; frame++)
		{
			EngineLoop.Frame();
		}
		tk2dClippedSprite winner = System.Array.Find(NiuDanMachineBoxControl.Instance.NiuDanListTran.GetComponentsInChildren<tk2dClippedSprite>(), sprite => sprite.SortingOrder == 25);
		// The clip's top is expected at 57/76 once the capsule has sunk the 57 from y 12 to y -45.
		Assert.Equal(57f / 76, winner.clipTopRight.y, 3);
		EngineLoop.Run(1);
		Assert.Equal(1, winner.clipTopRight.y);

		Assert.True(NiuDanMachineBoxControl.Instance.NiuDanRewardContent.activeSelf);
		Assert.Equal(before + TurnplateData.Instance.GetRewardCount(row), PlayerData.Instance.GetItemNum(prize));
		Assert.Equal(0, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Score));
		GameRun.Tap("NiuDanBox", "SureAwardBtOnClick");
		Assert.True(PublicSceneObject.IsReceiveAndroidBackKeyEvent);
		// This is called without Tap, so no frame runs. With the score spent, the hint shows and
		// no reward opens.
		NiuDanMachineBoxControl.Instance.SendMessage("ChouJianBtnOnClick");
		Assert.True(NiuDanMachineBoxControl.Instance.ScoreLessHint.gameObject.activeSelf);
		Assert.False(NiuDanMachineBoxControl.Instance.NiuDanRewardContent.activeSelf);
	}
}
