/*
 * Drives the character screen from the main interface and checks each charge against the prices
 * the data tables give, so the tests follow the tables rather than fixed numbers. One test buys
 * and upgrades with coins, raises a skill and carries the choice on to the level screen. The other
 * buys a jewel-priced character through the jewel gift, with billing first left unpaid and then
 * answered as paid.
 */
using Xunit;

public class CharacterTests
{
	private static int Coin { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin); } }
	private static int Jewel { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel); } }

	/// <summary>
	/// The main interface's start button opens the character screen on the first character.
	/// </summary>
	private static void OpenCharacterScreen(int coins)
	{
		GameRun.Start();
		// Coins are set after the scene is built, so the purse holds exactly this amount when the
		// screen opens.
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Coin, coins);
		GameRun.Tap("MainInterface", "StartGameOnClick");
	}

	[Fact]
	public void BuyingAndUpgradingChargeWhatModelDataAsksAndTheChoiceGoesOnToTheLevels()
	{
		OpenCharacterScreen(20000);
		// Expected balance, lowered by each price as it is charged; after the first buy it is
		// 20000 less the price of 201.
		int coins = 20000;

		GameRun.Tap("ModelBox", "RightBtnOnClick");
		GameRun.Tap("SelectPart", "UpgradeOnClick");
		GameRun.Tap("PlayerWakeUpBox", "ZhaohuanOnClick");
		coins -= ModelData.Instance.GetUpgradeCount(201);
		Assert.Equal(new[] { 101, 201 }, PlayerData.Instance.GetModelState());
		Assert.Equal(coins, Coin);

		GameRun.Tap("SelectPart", "UpgradeOnClick");
		GameRun.Tap("UpgradePart", "UpgradeOnClick");
		// The upgrade swaps 201 for 202 in the owned list rather than adding an entry, and it is
		// priced by 202's row.
		coins -= ModelData.Instance.GetUpgradeCount(202);
		Assert.Equal(new[] { 101, 202 }, PlayerData.Instance.GetModelState());
		Assert.Equal(coins, Coin);
		GameRun.Tap("ModelBox", "BackOnClick");

		GameRun.Tap("SelectPart", "SkillBtnOnClick");
		GameRun.Tap("PlayerSkillBox/SkillList/Magnet", "UpgradeBtnOnClick");
		coins -= PlayerSkillData.Instance.GetCostNum("Magnet1");
		Assert.Equal(2, PlayerData.Instance.GetPlayerSkillLevel(202, PlayerData.SkillItemType.Magnet));
		Assert.Equal(coins, Coin);
		GameRun.Tap("PlayerSkillBox", "CloseBtOnClick");

		GameRun.Tap("ModelBox", "StartGameOnClick");
		Assert.Equal(202, PlayerData.Instance.GetSelectedModel());
		Assert.True(DuplicateBoxManage.Instance.gameObject.activeSelf);
		Assert.False(ModelBox.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void WithTooFewJewelsTheJewelGiftOpensAndOnlyAPaidGiftBuysTheCharacter()
	{
		OpenCharacterScreen(0);
		int price = ModelData.Instance.GetUpgradeCount(401);
		int gift = GiftData.Instance.GetRewardCountArr((int)GiftType.JewelGift)[0];

		// Three steps right from the first character reach 401.
		for (int i = 0; i < 3; i++)
		{
			GameRun.Tap("ModelBox", "RightBtnOnClick");
		}
		GameRun.Tap("SelectPart", "UpgradeOnClick");
		GameRun.Tap("PlayerWakeUpBox", "ZhaohuanOnClick");
		Assert.Equal(UIBoxType.GiftBox, UIController.Instance.curBoxType);
		GameRun.Tap("GiftBox", "GetBtnOnClick");
		Assert.Equal(0, Jewel);
		Assert.Equal(new[] { 101 }, PlayerData.Instance.GetModelState());

		// Billing answers paid only for this tap. The finally restores the unpaid answer even if
		// the tap throws, so later tests, which run one at a time, don't inherit a paid state.
		PayBuild.PayBuildPayManage.TestAnswer = "Success";
		try
		{
			GameRun.Tap("GiftBox", "GetBtnOnClick");
		}
		finally
		{
			PayBuild.PayBuildPayManage.TestAnswer = PayBuild.PayBuildPayManage.NotPaid;
		}
		Assert.Equal(gift - price, Jewel);
		Assert.Equal(new[] { 101, 401 }, PlayerData.Instance.GetModelState());
	}
}
