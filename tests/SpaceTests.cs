using System.Linq;
using UnityEngine;
using Xunit;

public class SpaceTests
{
	/// <summary>
	/// Nothing in the game calls EnterSpace, so the run goes to space through it. Group 3 is the
	/// last before the closing group 1000: the middle lane holds a trophy, 5 coins, then 4 coins
	/// and the way out.
	/// </summary>
	[Fact]
	public void ARunFliesToSpaceCollectsThereAndRunsOnWithItsTotals()
	{
		GameRun.StartRun();
		PlayerController.Instance.StartInvincible(30);
		GameData data = GameData.Instance;
		EngineLoop.Run(4);
		float coins = data.CollectCoin;
		float score = data.ScoreCount;
		float distance = data.RunDistance;
		Assert.True(coins > 0);

		SpaceGameController.Instance.EnterSpace(3);
		EngineLoop.Run(1);
		Assert.True(data.isSpaceGame && data.IsPause);
		Assert.True(SpaceGameController.Instance.SpaceGameObj.activeSelf);
		Assert.Equal(new[] { "3" }, SpaceCreateItemGroupManager.Instance.itemGroupList.Select(group => group.name));
		Assert.NotEmpty(Object.FindObjectsOfType<SpaceCloudMove>());

		// The way out is reached about 8 s in; the road is back once the space game ends.
		for (int i = 0; i < 300 && data.isSpaceGame; i++)
		{
			EngineLoop.Frame();
		}
		Assert.False(data.isSpaceGame || data.IsPause);
		Assert.False(SpaceGameController.Instance.SpaceGameObj.activeSelf);
		Assert.Equal(coins + 9 * data.CoinMultiple, data.CollectCoin);
		Assert.Equal(score + 500, data.ScoreCount);
		Assert.Equal(distance, data.RunDistance, 1);

		EngineLoop.Run(2);
		Assert.True(data.RunDistance > distance + 30);
		Assert.True(data.CollectCoin >= coins + 9 * data.CoinMultiple);
	}
}
