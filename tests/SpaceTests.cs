using System.Linq;
using UnityEngine;
using Xunit;

public class SpaceTests
{
	/// <summary>
	/// The run goes to space through EnterSpace, as the host's tap does. Group 3 is the last before
	/// the closing group 1000: the middle lane holds a trophy, 5 coins, then 4 coins and the way
	/// out. The clouds left on leaving move off, so the second visit starts with the first's. The
	/// endless mode has no goal that could end the run on the way.
	/// </summary>
	[Fact]
	public void ARunFliesToSpaceTwiceCollectsThereAndRunsOnWithItsTotals()
	{
		GameRun.StartRun(1, () => PlayerData.Instance.SetGameMode("WuJin"));
		PlayerController.Instance.StartInvincible(60);
		GameData data = GameData.Instance;
		EngineLoop.Run(4);
		int firstClouds = 0;
		for (int visit = 0; visit < 2; visit++)
		{
			Assert.True(data.CollectCoin > 0);
			SpaceGameController.Instance.EnterSpace(3);
			// Coins already flying to the runner land as the stage starts.
			EngineLoop.Run(1);
			float coins = data.CollectCoin;
			float score = data.ScoreCount;
			float distance = data.RunDistance;
			Assert.True(data.isSpaceGame && data.IsPause);
			Assert.True(SpaceGameController.Instance.SpaceGameObj.activeSelf);
			Assert.Equal(new[] { "3" }, SpaceCreateItemGroupManager.Instance.itemGroupList.Select(group => group.name));
			int clouds = Object.FindObjectsOfType<SpaceCloudMove>().Length;
			firstClouds = visit == 0 ? clouds : firstClouds;
			Assert.Equal(firstClouds, clouds);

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

			EngineLoop.Run(5);
			Assert.True(data.RunDistance > distance + 30);
			Assert.True(data.CollectCoin >= coins + 9 * data.CoinMultiple);
		}
	}
}
