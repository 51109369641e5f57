/*
 * Starts a signed-in game and drives the main interface's boxes with taps and simulated back-key
 * presses, checking UIController.curBoxType after each step. StartSignedIn hands back the save
 * folder that GameRun.Start made, so a later start can reload the same save. The tests cover the
 * back-key chain, a box reopened while closing, achievement progress and claiming, and totals kept
 * across a quit.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// Taps sign-in and its confirm button, which leaves the main interface current.
	/// </summary>
	static string StartSignedIn()
	{
		string folder = GameRun.Start();
		GameRun.Tap("SigninBox", "OnClick");
		GameRun.Tap("SigninBox", "SureButton");
		return folder;
	}

	/// <summary>
	/// The one second of frames after Escape lets the box's transition finish before the next
	/// assert.
	/// </summary>
	static void Back()
	{
		Input.SimulateKeyDown(KeyCode.Escape);
		EngineLoop.Run(1);
	}

	[Fact]
	public void TheBackKeyClosesEachBoxOfAChainBackToTheMainInterfaceThenAsksToQuit()
	{
		StartSignedIn();
		GameRun.Tap("MainInterface", "SettingBtOnClick");
		GameRun.Tap("SettingBox", "KeyConversionBtOnClick");
		// With IsReceiveAndroidBackKeyEvent false, the Escape press is ignored and the
		// key-conversion box stays current; the flag is set back before the next press.
		PublicSceneObject.IsReceiveAndroidBackKeyEvent = false;
		Back();
		PublicSceneObject.IsReceiveAndroidBackKeyEvent = true;
		Assert.Equal(UIBoxType.KeyConversionBox, UIController.Instance.curBoxType);

		Back();
		Assert.Equal(UIBoxType.SettingBox, UIController.Instance.curBoxType);
		Back();
		Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
		// Going back to the main interface hides the setting box's object as well as changing the
		// current type.
		Assert.False(UIController.Instance.settingBox.gameObject.activeSelf);
		// At the main interface the back key opens the quit box, and a second press dismisses it.
		Back();
		Assert.Equal(UIBoxType.QuitGameBox, UIController.Instance.curBoxType);
		Back();
		Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
	}

	/// <summary>
	/// The complaint box, closed and opened again while it slides out, stays open.
	/// </summary>
	[Fact]
	public void TheComplaintBoxOpenedAgainWhileItClosesStaysOpen()
	{
		StartSignedIn();
		GameRun.Tap("MainInterface", "TelephoneBtOnClick");
		// SendMessage calls the close handler without running any frames, so the reopen tap
		// arrives while the close is still under way.
		GameObject.Find("ComplainBox").SendMessage("CloseBtOnClick");
		GameRun.Tap("MainInterface", "TelephoneBtOnClick");

		Assert.Equal(UIBoxType.ComplainBox, UIController.Instance.curBoxType);
		Assert.NotNull(GameObject.Find("ComplainBox"));
	}

	[Fact]
	public void AchievementsAreCreatedAdvancedByARunsResultsAndClaimedOnce()
	{
		StartSignedIn();
		int[] daily = PlayerData.Instance.GetMeiRiAchievementIds();
		Assert.Equal(3, daily.Length);
		Assert.Equal(new[] { 10, 11, 12, 13, 14 }, PlayerData.Instance.GetTotalAchievementIds());

		int target = AchievementData.Instance.GetTargetCount(daily[0]);
		// Reporting target + 1 caps the daily state at target; the two coin reports add up, 3000 +
		// 1000 = 4000.
		AchievementCheckManage.Instance.Check(AchievementData.Instance.GetAchievementType(daily[0]), target + 1);
		AchievementCheckManage.Instance.Check(AchievementType.Total_GetCoin, 3000);
		AchievementCheckManage.Instance.Check(AchievementType.Total_GetCoin, 1000);
		Assert.Equal(target, PlayerData.Instance.GetMeiRiState(0));
		Assert.Equal(4000, PlayerData.Instance.GetCurTotalAchievementState(0));

		GameRun.Tap("MainInterface", "StartGameOnClick");
		Assert.Equal("1", ModelBox.Instance.TotalAchieveCount.text);
		GameRun.Tap("ModelBox", "AchievementOnClick");
		PlayerData.ItemType reward = AchievementData.Instance.GetRewardType(daily[0]);
		int before = PlayerData.Instance.GetItemNum(reward);
		// The second tap grants nothing: the item count rises by one reward, and daily[0] is
		// listed once as claimed.
		GameRun.Tap("MeiRiListTran/AchievementItem1", "GetBtnOnClick");
		GameRun.Tap("MeiRiListTran/AchievementItem1", "GetBtnOnClick");

		Assert.Equal(before + AchievementData.Instance.GetRewardCount(daily[0]), PlayerData.Instance.GetItemNum(reward));
		Assert.Equal(new[] { daily[0] }, PlayerData.Instance.GetMeiRiAlreadyGet());
		Assert.False(ModelBox.Instance.TotalAchieveCount.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void QuittingFromTheQuitBoxSavesTheTotals()
	{
		string folder = StartSignedIn();
		// The 100 coins are added on top of the 500 from sign-in, so the reload expects 600.
		PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 100);
		Back();
		// Cancelling returns to the main interface without quitting; the second quit box is then
		// confirmed.
		GameRun.Tap("QuitGameBox", "CancelQuitOnClick");
		Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
		Back();
		GameRun.Tap("QuitGameBox", "SureQuitOnClick");
		Assert.True(EngineLoop.QuitRequested);

		// No explicit save is made, so the 600 on reload comes from the quit path.
		GameRun.Start(saveFolder: folder);
		Assert.Equal(600, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
	}
}
