/*
 * Drives the game through GameRun and EngineLoop to check the runner's forward motion and its
 * swipe controls. The first test starts an endless-mode run, advances 16 seconds, and compares
 * distance, player position and the road and item pieces with their values before. The second
 * starts the play scene bare and checks lanes, jump and roll, reading state right after each swipe
 * and again after frames have run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void TheRunnerRunsOnWhileTheRoadIsLaidAheadAndTakenUpBehind()
	{
		// Not a new player (CreateRoadManage keeps every piece then), and no obstacle ends the run;
		// the endless mode has no goal whose win would stop the distance.
		GameRun.StartRun(1, () => PlayerData.Instance.SetGameMode("WuJin"));
		// Thirty seconds of invincibility outlasts the 16-second run, so no obstacle hit can stop
		// the distance.
		PlayerController.Instance.StartInvincible(30);
		Assert.True(GameData.Instance.isStartRun);
		float distance = GameData.Instance.RunDistance;
		// The furthest road piece before the run; afterwards the road must reach more than 250
		// beyond it.
		float roadEnd = CreateRoadManage.Instance.RoadList.Max(road => road.position.z);

		EngineLoop.Run(16);

		// Precision 0 compares after rounding to whole units: the distance must grow by runSpeed
		// for each of the 16 seconds.
		Assert.Equal(distance + 16 * GameData.Instance.runSpeed, GameData.Instance.RunDistance, 0);
		Assert.Equal(GameData.Instance.RunDistance, PlayerController.Instance.transform.position.z, 1);
		Assert.True(CreateRoadManage.Instance.RoadList.Max(road => road.position.z) > roadEnd + 250);
		// The minimum z limits on road pieces and item groups show that pieces behind the runner
		// were taken up.
		Assert.True(CreateRoadManage.Instance.RoadList.Min(road => road.position.z) >= 0);
		Assert.True(CreateItemGroupManage.Instance.itemGroupList.Min(group => group.position.z) > 88);
	}

	[Fact]
	public void SwipesChangeLaneUpToTheRoadsEdgesJumpAndRoll()
	{
		GameRun.Start("PlayGameScene");
		PlayerController player = PlayerController.Instance;

		GameRun.Swipe(-200, 0);
		GameRun.Swipe(-200, 0);
		// The lane changes at once on the swipe, while the x position needs the half second that
		// follows to reach the lane's centre.
		Assert.Equal(RoadPosition.MainLeft, player.CurRunRoadPosition);
		EngineLoop.Run(0.5f);
		Assert.Equal(RoadConst.MainLeft_Center, player.transform.position.x, 2);
		GameRun.Swipe(200, 0);
		GameRun.Swipe(200, 0);
		GameRun.Swipe(200, 0);
		Assert.Equal(RoadPosition.MainRight, player.CurRunRoadPosition);

		GameRun.Swipe(0, 200);
		Assert.Equal(PlayerState.Jump, GameData.Instance.CurPlayerState);
		EngineLoop.Run(0.3f);
		// After 0.3 s the runner is above y 1, and a further second brings it back to running at
		// ground level.
		Assert.True(player.transform.position.y > 1);
		EngineLoop.Run(1);
		Assert.Equal(PlayerState.Running, GameData.Instance.CurPlayerState);
		Assert.Equal(0, player.transform.position.y, 2);

		GameRun.Swipe(0, -200);
		Assert.Equal(PlayerState.Roll, GameData.Instance.CurPlayerState);
		// A roll shrinks the CharacterController to 0.8, and running again restores the height of
		// 2.
		Assert.Equal(0.8f, player.GetComponent<CharacterController>().height, 2);
		EngineLoop.Run(1);
		Assert.Equal(PlayerState.Running, GameData.Instance.CurPlayerState);
		Assert.Equal(2, player.GetComponent<CharacterController>().height, 2);
	}
}
