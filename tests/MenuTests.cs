/*
 * Checks the first launch's defaults, that the save file hides its item names yet loads back, and
 * lookups in the reward tables.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuStartsToMainInterfaceWithTheSaveDefaults()
	{
		GameRun.Start();

		Assert.True(MainInterfaceControl.Instance.gameObject.activeSelf);
		Assert.Equal("logo", MainInterfaceControl.Instance.TitleSprite.spriteName);
		// Each Start uses a fresh folder, so no earlier test's coins carry over.
		Assert.Equal(0, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
		Assert.Equal(10, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Strength));
		Assert.Equal(101, PlayerData.Instance.GetSelectedModel());
	}

	[Fact]
	public void SaveIsEncryptedAndReadBackByAFreshPlayerData()
	{
		string folder = GameRun.Start();
		PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, 7);
		PlayerData.Instance.SaveData();

		string file = File.ReadAllText(Path.Combine(folder, "PlayerData"));
		Assert.DoesNotContain("Jewel", file);
		// A new PlayerData reads from the same GAME_DATA_DIR folder the save went to.
		Assert.Equal(7, new PlayerData().GetItemNum(PlayerData.ItemType.Jewel));
	}

	[Fact]
	public void DataTablesAreReadByColumnAndId()
	{
		Assert.Equal(PlayerData.ItemType.Coin, RewardData.Instance.GetItemType(2));
		Assert.Equal(3, RewardData.Instance.GetIdByItemType(PlayerData.ItemType.Jewel));
		// An item type absent from the table gives id 0.
		Assert.Equal(0, RewardData.Instance.GetIdByItemType((PlayerData.ItemType)99));
		Assert.Equal(new[] { 2, 3, 14 }, SigninRewardData.Instance.GetRewardId(10));
	}
}
