using UnityEngine;
using Xunit;

/// <summary>
/// A run meets group 1 of ItemGroupData first (it starts at z = 88), all in the middle lane the
/// runner keeps: coins at 4, 8 and 12, the coin doubling at 16, coins at 20 and 24, a silver ingot
/// at 28, a pink package at 32, a magnet at 38 with coins in both side lanes at 44 to 52, a shield
/// at 58, a block at 66 and a low barrier at 80.
/// </summary>
public class PickupTests
{
	private const float GroupStart = 88;

	[Fact]
	public void PickupsCountCoinsAtTheCoinMultipleAndTheMagnetDrawsInTheSideLanes()
	{
		GameRun.StartRun();
		GameData data = GameData.Instance;

		RunTo(GroupStart + 34);
		Assert.Equal(2, data.CoinMultiple);
		// Three coins at one each, two at two, the silver ingot's five at two.
		Assert.Equal(3 + 2 * 2 + 5 * 2, data.CollectCoin);
		Assert.Equal(100, data.ScoreCount);

		RunTo(GroupStart + 56);
		Assert.Equal(17 + 6 * 2, data.CollectCoin);
		Assert.Equal(RoadPosition.MainMiddle, PlayerController.Instance.CurRunRoadPosition);
		Assert.Equal("X29", MissionState.Instance.CurMissionCount.text);
	}

	[Fact]
	public void AShieldTakesTheHitAndWithoutItAHitTakingTheLastPowerKills()
	{
		GameRun.StartRun();
		GameData data = GameData.Instance;

		RunTo(GroupStart + 62);
		Assert.True(data.isProtectShield);
		float power = data.PlayerPower;
		RunTo(GroupStart + 70);
		Assert.False(data.isProtectShield);
		// At most a second's use of power, and no hit counted.
		Assert.InRange(data.PlayerPower, power - 2, power);
		Assert.Equal(0, data.ColliderCountCount);
		Assert.False(data.IsDead);

		// The barrier costs the 20 the runner still has: the run ends there.
		data.SetPlayerPower(20);
		RunTo(GroupStart + 82);
		Assert.Equal(1, data.ColliderCountCount);
		Assert.True(data.IsDead);
		// The dead skill clears the road ahead for the runner's return.
		float z = PlayerController.Instance.transform.position.z;
		EngineLoop.Run(0.5f);
		Assert.DoesNotContain(Object.FindObjectsOfType<ObstacleBase>(), obstacle => obstacle.gameObject.activeInHierarchy && obstacle.itemType != ItemType.QiangBi
			&& obstacle.transform.position.z > z && obstacle.transform.position.z < z + GameData.DeadDistance);
	}

	[Fact]
	public void RunningUsesPowerUntilTheRunnerDiesTired()
	{
		GameRun.StartRun();
		GameData data = GameData.Instance;
		data.SetPlayerPower(3);

		// Two seconds take 2 each: the runner, tired below 20, falls at -1 without a hit.
		EngineLoop.Run(2.1f);
		Assert.True(data.IsPlayerTired);
		Assert.True(data.IsDead);
		Assert.Equal(-1, data.PlayerPower);
		Assert.Equal(0, data.ColliderCountCount);
		EngineLoop.Run(2);
		Assert.True(RebornBox.Instance.gameObject.activeSelf);
	}

	private static void RunTo(float z)
	{
		while (PlayerController.Instance.transform.position.z < z && !GameData.Instance.IsDead)
		{
			EngineLoop.Run(0.1f);
		}
	}
}
