/*
 * Builds the menu scene in code. It registers the box prefabs and the model pool first, then
 * builds everything under a UIRoot that stays inactive until the last step. The cameras and event
 * layer come first, then the UIController, whose fields each receive one box. Most boxes go
 * through Box, which hides them before Wire fills their empty public fields with named children.
 * Per-box helpers then add further children, move wired parts under their content objects with
 * Inside, and set starting states. ButtonColliders runs after every box exists, so it reaches
 * every BuyBtn.
 */
using PathologicalGames;
using UnityEngine;
using static SceneTools;

/// <summary>
/// The menu scene, built as its scene file held it: the cameras, the controllers, the background,
/// the coin and jewel totals and every box, with the prefabs the boxes load.
/// </summary>
public static class UIScene
{
	public static void Build()
	{
		RegisterPrefabs();
		CreateModelPool();

		Transform root = Child(null, "UIRoot").transform;
		// Components added under an inactive hierarchy get no Awake until it is activated, so
		// nothing here runs before all fields and children are wired at the end of Build.
		root.gameObject.SetActive(false);

		Camera uiCamera = Child(root, "UICamera").AddComponent<Camera>();
		uiCamera.gameObject.AddComponent<tk2dCamera>();
		uiCamera.orthographic = true;
		UIEventLayerController eventLayer = uiCamera.gameObject.AddComponent<UIEventLayerController>();
		// The event layer holds both tk2dUICameras: the main UI camera's and, below, the dialog
		// camera's.
		eventLayer.UICamera = uiCamera.gameObject.AddComponent<tk2dUICamera>();
		Camera dialogCamera = Child(root, "DialogCamera").AddComponent<Camera>();
		dialogCamera.orthographic = true;
		eventLayer.DialogCamera = dialogCamera.gameObject.AddComponent<tk2dUICamera>();

		UIController controller = Child(root, "UIController").AddComponent<UIController>();
		controller.UICamera = uiCamera;
		controller.DialogCamera = dialogCamera;
		controller.uiBlackBGController = Child(root, "BlackBG").AddComponent<UIBlackBGController>();
		// The black background starts at alpha 0, so it is present but fully transparent.
		controller.uiBlackBGController.gameObject.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		controller.UIBG = Add<BackgroundEffect>(root, "UIBG");
		controller.moneyBox = Add<MoneyBox>(root, "MoneyBox");
		// Add wires the money box while it is active, but it sits under the inactive root, so
		// hiding it here keeps it hidden once the root is switched on.
		controller.moneyBox.gameObject.SetActive(false);

		MainInterfaceControl mainInterface = Box<MainInterfaceControl>(root, "MainInterface");
		mainInterface.TotalConverCount = Badge(mainInterface.transform, "ConverCountBadge", "TotalConverCount");
		mainInterface.TotalTurnCount = Badge(mainInterface.transform, "TurnCountBadge", "TotalTurnCount");
		Wire(mainInterface);
		controller.mainInterface = mainInterface;

		controller.modelBox = ModelBox(root);
		controller.settingBox = Box<SettingBox>(root, "SettingBox");
		controller.complainBox = Box<ComplainBoxControl>(root, "ComplainBox");
		controller.complainBox.GetComponent<ComplainBoxControl>().phoneNumber.text = "TelephoneNumber";
		controller.quitGameBox = Box<QuitGameBoxControl>(root, "QuitGameBox");

		ShopManage shop = Box<ShopManage>(root, "ShopBox");
		controller.shopBox = shop;
		ShopSureBox shopSure = Box<ShopSureBox>(root, "ShopSureBox");
		// This comes after Box, because DoubleCoin and the four layouts are the children Wire made
		// for those fields.
		Counts(shopSure.DoubleCoin, shopSure.CoinCount, shopSure.CoinGiftCount, shopSure.JewelCount, shopSure.JewelGiftCount);
		controller.shopSureBox = shopSure;

		ConversionCenterControl conversionCenter = Box<ConversionCenterControl>(root, "ConversionCenterBox");
		// The row count comes from the conversion data. With first = 1 and a count of 3 this makes
		// SkillItem1 to SkillItem3; a count of 0 makes no rows.
		Rows<GamePlayerSkillItemData>(conversionCenter.playerSkillBox.PlayerSkillList, "SkillItem", 1, ConversionCenterData.Instance.GetDataRow());
		controller.conversionCenterBox = conversionCenter;
		controller.keyConversionBox = KeyConversionBox(root);
		controller.duplicateBox = DuplicateBox(root);
		controller.strengthBox = Box<StrengthBoxManage>(root, "StrengthBox");
		controller.giftBox = GiftBox(root);
		controller.levelInfoBox = LevelInfoBox(root);
		controller.lockLevelBox = Box<LockLevelBox>(root, "LockLevelBox");
		controller.aoteJiazhuBox = Box<AoteJiaZhuBoxControl>(root, "AoteJiazhuBox");
		controller.signinBox = Box<SigninBox>(root, "SigninBox");
		controller.lockWuJinBox = Box<LockWuJinBoxControl>(root, "LockWuJinBox");
		controller.achievementBox = Box<AchievementBox>(root, "AchievementBox");
		controller.playerSkillBox = PlayerSkillBox(root);
		controller.oneKeyFullLevelBox = Box<OneKeyFullLevelBox>(root, "OneKeyFullLevelBox");
		controller.playerWakeUpBox = PlayerWakeUpBox(root);
		controller.activityNoticeBox = Box<ActivityNoticeBox>(root, "ActivityNoticeBox");
		controller.oneKeySkillFullLevelBox = Box<OneKeySkillFullLevelBox>(root, "OneKeySkillFullLevelBox");
		controller.doubleCoinBox = Box<DoubleCoinBox>(root, "DoubleCoinBox");
		controller.niuDanBox = NiuDanBox(root);
		controller.waitingBox = Box<WaitingBox>(root, "WaitingBox");

		// The true argument includes inactive children, which is required because every box is
		// hidden at this point.
		ButtonColliders(root);
		// Activation runs Awake on the now fully wired objects; the boxes themselves stay inactive
		// until shown.
		root.gameObject.SetActive(true);
	}

	/// <summary>
	/// A box starts hidden; its Show brings it in.
	/// </summary>
	private static T Box<T>(Transform root, string name) where T : Component
	{
		T box = Child(root, name).AddComponent<T>();
		box.gameObject.SetActive(false);
		Wire(box);
		return box;
	}

	/// <summary>
	/// A count label on a badge that is switched on and off with it.
	/// </summary>
	private static EasyFontTextMesh Badge(Transform parent, string badgeName, string labelName)
	{
		// The label is a grandchild: parent, then the badge named badgeName, then the label named
		// labelName.
		return Child(Child(parent, badgeName).transform, labelName).AddComponent<EasyFontTextMesh>();
	}

	/// <summary>
	/// Wired parts go inside the content that is switched on and off with them.
	/// </summary>
	private static void Inside(GameObject content, params Component[] parts)
	{
		foreach (Component part in parts)
		{
			// With worldPositionStays false, the part keeps its local position under its new
			// parent; Wire had put it directly under the box.
			part.transform.SetParent(content.transform, false);
		}
	}

	private static void Stars(Transform parent, int count, bool withFront)
	{
		for (int i = 0; i < count; i++)
		{
			// Stars are named Star0 up to Star(count-1); with withFront each also gets a Front
			// sprite child.
			GameObject star = Child(parent, "Star" + i);
			star.AddComponent<tk2dSprite>();
			if (withFront)
			{
				Child(star.transform, "Front").AddComponent<tk2dSprite>();
			}
		}
	}

	private static UIBoxBase ModelBox(Transform root)
	{
		// Built by hand instead of through Box, so the two parts and the box can point at each
		// other before any of them is wired.
		ModelBox modelBox = Child(root, "ModelBox").AddComponent<ModelBox>();
		modelBox.gameObject.SetActive(false);
		SelectPart selectPart = Child(modelBox.transform, "SelectPart").AddComponent<SelectPart>();
		UpgradePart upgradePart = Child(modelBox.transform, "UpgradePart").AddComponent<UpgradePart>();
		upgradePart.gameObject.SetActive(false);
		// The links are set before Wire(selectPart) and Wire(upgradePart). Wire skips fields that
		// are not null, so it does not create an extra child for modelBox or upgradePart.
		selectPart.modelBox = modelBox;
		selectPart.upgradePart = upgradePart;
		upgradePart.modelBox = modelBox;
		Wire(selectPart);
		Wire(upgradePart);
		// GiftListTran exists only after Wire(upgradePart) above, so this call must follow it.
		FullLevelGifts(upgradePart.GiftListTran);
		// Each content object gets its labels and sprites as children, so switching the content on
		// or off shows or hides them together.
		Inside(upgradePart.UpgradeBtn, upgradePart.upgradeCountText, upgradePart.upgradeTypeSprite);
		Inside(upgradePart.FullLevelContent, upgradePart.GiftListTran, upgradePart.FullLevelBtnCollider, upgradePart.FullLevelText);
		Inside(upgradePart.DescContent, upgradePart.DescText);
		Inside(upgradePart.PowerUpgradeContent, upgradePart.PowerOriginalText, upgradePart.PowerUpgradeText);
		Inside(upgradePart.PowerFullLevelContent, upgradePart.PowerFullLevelText);
		Inside(upgradePart.CoinUpgradeContent, upgradePart.CoinOriginalText, upgradePart.CoinUpgradeText);
		Inside(upgradePart.CoinFullLevelContent, upgradePart.CoinFullLevelText);
		// These are set before Wire(modelBox), so Wire leaves them as the existing parts instead
		// of making new children.
		modelBox.selectPart = selectPart;
		modelBox.SelectPart = selectPart.gameObject;
		modelBox.UpgradePart = upgradePart.gameObject;
		modelBox.TotalAchieveCount = Badge(modelBox.transform, "AchieveCountBadge", "TotalAchieveCount");
		Wire(modelBox);
		return modelBox;
	}

	private static UIBoxBase KeyConversionBox(Transform root)
	{
		KeyConversionControl box = Box<KeyConversionControl>(root, "KeyConversionBox");
		// The hint is given a text mesh and starts hidden.
		box.DisableKeyHint.gameObject.AddComponent<EasyFontTextMesh>();
		box.DisableKeyHint.gameObject.SetActive(false);
		box.KeyConversion.inputLabel2 = Child(box.KeyConversion.transform, "InputText").AddComponent<tk2dTextMesh>();
		GameObject cursor = Child(box.KeyConversion.transform, "Cursor");
		// A TextMesh showing a bar, with CursorFlash on the same object, sits beside the wired
		// input text.
		cursor.AddComponent<TextMesh>().text = "|";
		cursor.AddComponent<CursorFlash>();
		GameObject emptyLabel = Child(box.KeyConversion.transform, "EmptyLabel");
		emptyLabel.AddComponent<TextMesh>();
		emptyLabel.AddComponent<EnptyLableControl>();
		// The reward display starts hidden.
		box.ShowReward.SetActive(false);
		return box;
	}

	/// <summary>
	/// The level map, with the clouds that drift over it.
	/// </summary>
	private static UIBoxBase DuplicateBox(Transform root)
	{
		DuplicateBoxManage box = Box<DuplicateBoxManage>(root, "DuplicateBox");
		for (int i = 0; i < 3; i++)
		{
			GameObject cloud = Child(box.cloudEffect.transform, "Cloud" + i);
			// Three clouds at x -300, 0 and 300, all at y 250.
			cloud.transform.localPosition = new Vector3(-300 + 300 * i, 250, 0);
			cloud.AddComponent<tk2dSprite>().SetSprite("cloud");
		}
		return box;
	}

	private static UIBoxBase PlayerWakeUpBox(Transform root)
	{
		PlayerWakeUpBox box = Box<PlayerWakeUpBox>(root, "PlayerWakeUpBox");
		Inside(box.GetContent, box.UpdateTypeSprite, box.UpdateCountText);
		Inside(box.BuyContent, box.BuyText);
		return box;
	}

	private static UIBoxBase GiftBox(Transform root)
	{
		GiftBox box = Box<GiftBox>(root, "GiftBox");
		// Four wired rows, GiftItem0 to GiftItem3.
		Rows<GiftItemData>(box.ItemContainer, "GiftItem", 0, 4);
		return box;
	}

	private static UIBoxBase LevelInfoBox(Transform root)
	{
		LevelInfoBoxControl box = Box<LevelInfoBoxControl>(root, "LevelInfoBox");
		for (int i = 1; i <= 3; i++)
		{
			// Each of Star1 to Star3 under Target gets a Count text child.
			Child(Child(box.Target, "Star" + i).transform, "Count").AddComponent<tk2dTextMesh>();
		}
		for (int i = 0; i < 5; i++)
		{
			Child(box.FruitListTran, "Fruit" + i).AddComponent<tk2dSprite>();
		}
		// Three wired rows, LevelInfoSkillItem1 to LevelInfoSkillItem3.
		Rows<LevelInfoSkillItemData>(box.SkillContent, "LevelInfoSkillItem", 1, 3);
		return box;
	}

	private static UIBoxBase PlayerSkillBox(Transform root)
	{
		PlayerSkillBox box = Box<PlayerSkillBox>(root, "PlayerSkillBox");
		foreach (string skill in new[] { "Magnet", "Invincible", "GoldenBottle", "RedBottle" })
		{
			// Each skill is a wired child named after it, so its starTran exists when Stars runs
			// on it.
			CommonSkillItem item = Add<CommonSkillItem>(box.SkillList, skill);
			Stars(item.starTran, 5, true);
		}
		// ownSkill is the component Wire created for that field inside Box.
		Stars(box.ownSkill.starTran, 5, true);
		return box;
	}

	/// <summary>
	/// The capsule machine, with its capsules in a closed case under the physics stand-in.
	/// </summary>
	private static UIBoxBase NiuDanBox(Transform root)
	{
		NiuDanMachineBoxControl box = Box<NiuDanMachineBoxControl>(root, "NiuDanBox");
		box.ScoreLessHint.text = "积分不足";
		// The reward moves under its content object, which is hidden below, so it only appears
		// when the content is switched on.
		box.NiuDanRewardTran.SetParent(box.NiuDanRewardContent.transform, false);
		box.NiuDanRewardTran.gameObject.AddComponent<tk2dSprite>();
		Child(box.NiuDanRewardTran, "RewardCount").AddComponent<tk2dTextMesh>();
		box.NiuDanRewardContent.SetActive(false);
		for (int i = 0; i < 8; i++)
		{
			GameObject capsule = Child(box.NiuDanListTran, "NiuDan" + i);
			// i % 4 picks the column and i / 4 the row. For example, i = 0 gives (-60, 0), i = 3
			// gives (60, 0) and i = 5 gives (-20, 40), making two rows of four spaced 40 apart.
			capsule.transform.localPosition = new Vector3(-60 + (i % 4) * 40, 40 * (i / 4), 0);
			capsule.transform.localScale = new Vector3(30, 30, 30);
			capsule.AddComponent<SphereCollider>().material = new PhysicMaterial();
			// With gravity off, a capsule moves only when something else sets its velocity or
			// applies a force.
			capsule.AddComponent<Rigidbody>().useGravity = false;
			capsule.AddComponent<tk2dClippedSprite>();
			capsule.AddComponent<NiuDanController>();
		}
		// The six colliders enclose x from -130 to 130, y from -80 to 160 and z from -40 to 120.
		// Each array index matches across names, positions and sizes.
		string[] walls = { "bottom", "WallLeft", "WallRight", "WallTop", "WallFront", "WallBack" };
		// Deep enough to hold the capsule that a drop parks at z 80.
		Vector3[] positions = { new Vector3(0, -80, 40), new Vector3(-130, 0, 40), new Vector3(130, 0, 40), new Vector3(0, 160, 40), new Vector3(0, 0, -40), new Vector3(0, 0, 120) };
		Vector3[] sizes = { new Vector3(300, 20, 180), new Vector3(20, 300, 180), new Vector3(20, 300, 180), new Vector3(300, 20, 180), new Vector3(300, 300, 20), new Vector3(300, 300, 20) };
		for (int i = 0; i < walls.Length; i++)
		{
			// The walls are siblings of the capsule list, under the same parent, so they share its
			// local space.
			GameObject wall = Child(box.NiuDanListTran.parent, walls[i]);
			wall.transform.localPosition = positions[i];
			wall.AddComponent<BoxCollider>().size = sizes[i];
		}
		return box;
	}

	public static void RegisterPrefabs()
	{
		// This prefab is built by hand because it carries two components rather than the one that
		// Prefab<T> adds.
		Prefab("UIScene/PlatformSetting", () =>
		{
			GameObject platform = new GameObject("PlatformSetting");
			platform.AddComponent<PlatformSetting>();
			platform.AddComponent<PublicSceneObject>();
			return platform;
		});
		Prefab<LoadingPage>("UIScene/LoadingPage");
		Prefab<SigninItem>("UIScene/SignInItem");
		Prefab<ContinueItem>("UIScene/ContinueItem");
		Prefab<AwardItem>("UIScene/AwardItem");
		Prefab<StrengthItem>("UIScene/StrengthItem");
		Prefab<AoteJiazhuItem>("UIScene/AoteJiazhuItem");
		Prefab<ConversionItem>("UIScene/ConversionItem", item =>
		{
			Child(item.TargetIcon.transform, "Count").AddComponent<tk2dTextMesh>();
			// The ProgressBar component goes on the wired ProgressBar object, and its BarFront is
			// a sliced sprite child.
			item.ProgressBar.AddComponent<ProgressBar>().BarFront = Child(item.ProgressBar.transform, "BarFront").AddComponent<tk2dSlicedSprite>();
		});
		Prefab<ShopItem>("UIScene/ShopItem", item => Counts(item.DoubleCoin, item.CoinCount, item.CoinGiftCount, item.JewelCount, item.JewelGiftCount));
		Prefab<DuplicateItem>("UIScene/DuplicateItem", item =>
		{
			for (int i = 0; i < 3; i++)
			{
				Child(item.starTran, "Star" + i).AddComponent<tk2dSprite>().SetSprite("star");
			}
			// The wired icon sprite is moved under the icon transform.
			item.playerIconSprite.transform.SetParent(item.playerIconTran, false);
			item.lightLoveSprite.AddComponent<tk2dSprite>().SetSprite("love_light");
			item.grayLoveSprite.AddComponent<tk2dSprite>().SetSprite("love_gray");
		});
		Prefab<LockLevelItem>("UIScene/LockLevelItem", item =>
		{
			Child(item.LeftCloudTran, "CenterCloud").AddComponent<tk2dSprite>();
			Child(item.LeftCloudTran, "LeftCloud").AddComponent<tk2dSprite>();
			// The lock shows on the section the player has reached (ShowLock).
			item.LockBtnTran.gameObject.AddComponent<tk2dSprite>().SetSprite("lock");
			// The lock sprite is set but starts hidden.
			item.LockBtnTran.gameObject.SetActive(false);
		});
		Prefab<AchievementItem>("UIScene/AchievementItem");
	}

	/// <summary>
	/// A blank model for each character's prefab name; its animator keeps what is set on it and
	/// carries the state callback the run's AnimatorManager hands itself to. The run scene shares it.
	/// </summary>
	public static void CreateModelPool()
	{
		// The pool holds one blank model for each model kind, numbered from 1 to the count
		// ModelData reports; a count of 0 leaves the pool empty.
		SpawnPool pool = PoolManager.Pools.Create("ModelPool");
		for (int kind = 1; kind <= ModelData.Instance.GetUseModelDataCount(); kind++)
		{
			// The prefab name is looked up by kind * 100 + 1; for example, kind 2 looks up 201.
			string prefabName = ModelData.Instance.GetPrefabName(kind * 100 + 1);
			pool.AddPrefab(EngineLoop.CreateAsset(() =>
			{
				GameObject model = new GameObject(prefabName);
				model.AddComponent<Animator>().AddBehaviour<AnimatorStateCallBack>();
				model.AddComponent<AnimatorManager>();
				return model;
			}));
		}
	}
}
