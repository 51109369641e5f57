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
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Jewel, 30);

		GameRun.Tap("MoneyBox", "AddJewelOnClick");
		GameRun.Tap("ShopBox/ItemContainerTran/Item5", "BuyOnClick");
		GameRun.Tap("ShopSureBox", "SureBtnOnclick");
		Assert.Equal("Pay 16", PayBuildPayManage.LastRequest);
		Assert.Equal(30, Jewels());
		Assert.Equal(UIBoxType.ShopSureBox, UIController.Instance.curBoxType);
		GameRun.Tap("ShopSureBox", "CloseButtonOnClick");
		GameRun.Tap("ShopBox", "CloseOnClick");

		// The fifth hero costs 50 jewels: too few opens the jewel gift, which stays unpaid.
		for (int i = 0; i < 4; i++)
		{
			GameRun.Tap("ModelBox", "RightBtnOnClick");
		}
		GameRun.Tap("ModelBox", "StartGameOnClick");
		GameRun.Tap("PlayerWakeUpBox", "ZhaohuanOnClick");
		GameRun.Tap("GiftBox", "GetBtnOnClick");
		Assert.Equal(30, Jewels());
		Assert.DoesNotContain(501, PlayerData.Instance.GetModelState());
		GameRun.Tap("GiftBox", "CloseBtnOnClick");
		GameRun.Tap("PlayerWakeUpBox", "CloseBtOnClick");

		// The fourth costs 30.
		GameRun.Tap("ModelBox", "LeftBtnOnClick");
		GameRun.Tap("ModelBox", "StartGameOnClick");
		GameRun.Tap("PlayerWakeUpBox", "ZhaohuanOnClick");
		Assert.Equal(0, Jewels());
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
			GameRun.Tap("DoubleCoinBox", "SureBtnOnclick");
		}
		finally
		{
			PayBuildPayManage.TestAnswer = PayBuildPayManage.NotPaid;
		}

		Assert.Equal(1, PlayerData.Instance.GetForeverMultipleCoin());
		Assert.Equal("已激活", GameRun.Find<DuplicateBoxManage>("DuplicateBox").doubleCoinText.text);
		Assert.Equal("已激活", GameRun.Find<ShopItem>("ShopBox/ItemContainerTran/Item1").BuyButtonText.text);
		Assert.Equal(UIBoxType.DuplicateBox, UIController.Instance.curBoxType);
	}

	[Fact]
	public void GiftContentIsRewardIdStarCountPairs()
	{
		Assert.Equal(new[] { 3 }, GiftData.Instance.GetRewardIdArr((int)GiftType.JewelGift));
		Assert.Equal(new[] { 50 }, GiftData.Instance.GetRewardCountArr((int)GiftType.JewelGift));
		Assert.Equal(new[] { 2, 3, 4, 14 }, GiftData.Instance.GetRewardIdArr((int)GiftType.NewPlayerGift));
		Assert.Equal(new[] { 10000, 20, 3, 5 }, GiftData.Instance.GetRewardCountArr((int)GiftType.NewPlayerGift));
		Assert.Equal("icon_protectshield", GiftData.Instance.GetIconNameArr((int)GiftType.NewPlayerGift)[2]);
	}
}
