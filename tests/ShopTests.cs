/*
 * Reaches the character screen through sign-in, then exercises purchases: a jewel pack that
 * requests payment but grants nothing while unpaid, a hero summoned for jewels, a double-coin buy,
 * and the gift box's listed rewards. PayBuildPayManage.TestAnswer is shared static state; each
 * test that sets it puts NotPaid back in a finally block, so later tests see unpaid answers.
 */
using PayBuild;
using Xunit;

public class ShopTests
{
	private static int Jewels()
	{
		return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
	}

	private static void StartOnCharacterScreen()
	{
		GameRun.Start();
		GameRun.Tap("SigninBox", "OnClick");
		GameRun.Tap("SigninBox", "SureButton");
		GameRun.Tap("MainInterface", "StartGameOnClick");
	}

	[Fact]
	public void JewelsBuyAHeroWhileUnpaidPacksGrantNothing()
	{
		StartOnCharacterScreen();
		// With 30 jewels, the unpaid pack must leave the count at 30, and the later summon must
		// spend all of it.
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Jewel, 30);

		GameRun.Tap("MoneyBox", "AddJewelOnClick");
		GameRun.Tap("ShopBox/ItemContainerTran/Item5", "BuyOnClick");
		GameRun.Tap("ShopSureBox", "SureBtnOnclick");
		// LastRequest records the pay request; with the default unpaid answer, the jewels and the
		// confirm box stay as they were.
		Assert.Equal("Pay 16", PayBuildPayManage.LastRequest);
		Assert.Equal(30, Jewels());
		Assert.Equal(UIBoxType.ShopSureBox, UIController.Instance.curBoxType);
		GameRun.Tap("ShopSureBox", "CloseButtonOnClick");
		// Opened again while it slides out, the shop stays open.
		ShopManage.Instance.SendMessage("CloseOnClick");
		GameRun.Tap("MoneyBox", "AddJewelOnClick");
		Assert.True(ShopManage.Instance.gameObject.activeSelf);
		GameRun.Tap("ShopBox", "CloseOnClick");

		// The fourth hero costs 30 jewels.
		for (int i = 0; i < 3; i++)
		{
			// Three right taps from the first hero select the fourth.
			GameRun.Tap("ModelBox", "RightBtnOnClick");
		}
		GameRun.Tap("ModelBox", "StartGameOnClick");
		GameRun.Tap("PlayerWakeUpBox", "ZhaohuanOnClick");
		Assert.Equal(0, Jewels());
		// The summoned hero's model 401 joins the owned models.
		Assert.Contains(401, PlayerData.Instance.GetModelState());
	}

	[Fact]
	public void PaidDoubleCoinSetsTheFlagAndRefreshesItsTexts()
	{
		StartOnCharacterScreen();
		// Not the launch's first visit to the levels, so the level info box does not pop up over them.
		PayVersionController.isPopupNextLevelInfoBox = false;
		GameRun.Tap("ModelBox", "StartGameOnClick");
		GameRun.Tap("DuplicateBox", "DoubleCoinBtnOnclick");
		try
		{
			PayBuildPayManage.TestAnswer = "Success";
			// The Success answer lets the payment complete within the tap; the finally block
			// restores NotPaid even if the tap throws.
			GameRun.Tap("DoubleCoinBox", "SureBtnOnclick");
		}
		finally
		{
			PayBuildPayManage.TestAnswer = PayBuildPayManage.NotPaid;
		}

		// The flag is set, and the double-coin texts on both the level box and shop item 1 are
		// refreshed.
		Assert.Equal(1, PlayerData.Instance.GetForeverMultipleCoin());
		Assert.Equal("已激活", GameRun.Find<DuplicateBoxManage>("DuplicateBox").doubleCoinText.text);
		Assert.Equal("已激活", GameRun.Find<ShopItem>("ShopBox/ItemContainerTran/Item1").BuyButtonText.text);
		Assert.Equal(UIBoxType.DuplicateBox, UIController.Instance.curBoxType);
	}

	[Fact]
	public void TheGiftBoxShowsEachRewardIdAndCountPairOfTheGiftsContent()
	{
		GameRun.Start();
		GameRun.Tap("SigninBox", "OnClick");
		GameRun.Tap("SigninBox", "SureButton");
		GameRun.Tap("MainInterface", "StartGameOnClick");
		GameRun.Tap("ModelBox", "NewPlayerGiftBoxOnClick");

		// Expected icons and count texts in item order; the last two counts carry an X prefix.
		string[] icons = { "icon_coin", "icon_jewel", "icon_protectshield", "icon_strength" };
		string[] counts = { "10000", "20", "X3", "X5" };
		for (int i = 0; i < 4; i++)
		{
			// Gift items are found by their index suffix, 0 to 3.
			GiftItemData item = GameRun.Find<GiftItemData>("GiftBox/ItemContainer/GiftItem" + i);
			Assert.Equal(icons[i], item.IconSprite.spriteName);
			Assert.Equal(counts[i], item.CountText.text);
		}
	}
}
