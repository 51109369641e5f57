using System;
using UnityEngine;
using Xunit;

public class SigninTests
{
	[Fact]
	public void SigningInGrantsTheDaysRewardAndIsKeptForToday()
	{
		string folder = GameRun.Start();
		Assert.Equal(UIBoxType.SigninBox, UIController.Instance.curBoxType);

		// A second tap while the award comes up signs in no second day.
		SigninBox.Instance.SendMessage("OnClick");
		GameRun.Tap("SigninBox", "OnClick");
		Assert.True(SigninBox.Instance.AwardContent.activeSelf);
		GameRun.Tap("SigninBox", "SureButton");

		Assert.Equal(500, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
		Assert.Equal(1, PlayerData.Instance.GetSignInTimes());
		Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
		Assert.NotEmpty(PlayerData.Instance.GetMeiRiAchievementIds());
		PlayerData.Instance.SaveData();

		GameRun.Start(saveFolder: folder);
		Assert.True(SigninBox.Instance.IsSignIn);
		Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
	}

	/// <summary>
	/// The last sign-in was a second before midnight, daysAgo calendar days back: less than a day ago
	/// for 1, and a skipped day for 2.
	/// </summary>
	[Theory]
	[InlineData(1, 3, 4)]
	[InlineData(2, 3, 1)]
	public void AStreakGoesOnTheNextDayAndRestartsAfterTwoDays(int daysAgo, int count, int countAfter)
	{
		string folder = GameRun.Start();
		PlayerData.Instance.SetSignInTimes(count);
		PlayerData.Instance.SetLastSignInDate(DateTime.Today.AddDays(1 - daysAgo).AddSeconds(-1).ToString());
		PlayerData.Instance.SaveData();

		GameRun.Start(saveFolder: folder);
		GameRun.Tap("SigninBox", "OnClick");
		GameRun.Tap("SigninBox", "SureButton");

		Assert.Equal(countAfter, PlayerData.Instance.GetSignInTimes());
	}

	/// <summary>
	/// The second press comes after the award is up, or before it has finished coming up.
	/// </summary>
	[Theory]
	[InlineData(1f)]
	[InlineData(0.1f)]
	public void TheBackKeySignsInAndThenTakesTheReward(float wait)
	{
		GameRun.Start();

		Input.SimulateKeyDown(KeyCode.Escape);
		EngineLoop.Run(wait);
		Assert.True(SigninBox.Instance.AwardContent.activeSelf);
		Input.SimulateKeyDown(KeyCode.Escape);
		EngineLoop.Run(1);

		Assert.Equal(500, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
		Assert.Equal(1, PlayerData.Instance.GetSignInTimes());
		Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
		Assert.Equal(UIEventLayer.UI, UIEventLayerController.Instance.curUIEventLayer);
	}
}
