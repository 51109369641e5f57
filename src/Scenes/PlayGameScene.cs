using System.Reflection;
using PathologicalGames;
using UnityEngine;
using static SceneTools;

/// <summary>
/// The run scene, built as its scene file held it: the run's data, the player with its parts, the
/// camera rig, the road and item managers with their pools, the HUD and every in-run box under the
/// UI and dialog cameras, the space stage, the scene's materials, and the start that sets it going.
/// </summary>
public static class PlayGameScene
{
	/// <summary>
	/// The player's particles that play once and end; the others run as long as their state.
	/// </summary>
	private static readonly string[] OneShotParticles =
	{
		"GetCoinParticle", "GetPropParticle", "GetScoreParticle", "GetBottleParticle", "PhysicalPowerParticle",
		"XieTuiParticle", "XunYunParticle", "DeadSkillParticle", "JLKJParticle", "TakePhotoParticle",
		"XuZhiYiSkillParticle", "AiMaSkillParticle", "DuoDuoSkillParticle", "DuXiaoLaSkillParticle"
	};

	public static void Build()
	{
		// The scene's lighting; QuickChang's leave values are these, so a leave puts them back.
		RenderSettings.fog = true;
		RenderSettings.ambientLight = new Color(49f, 49f, 49f, 255f) / 255f;
		RenderSettings.fogColor = new Color(101f, 179f, 255f, 255f) / 255f;

		// The menu makes the process's platform setting and loading page once; a run started on
		// its own makes them here.
		if (UIController.FirstIn)
		{
			UIController.FirstIn = false;
			UIScene.RegisterPrefabs();
			Object.Instantiate(Resources.Load("UIScene/PlatformSetting"));
			Object.Instantiate(Resources.Load("UIScene/LoadingPage"));
		}

		Prefab<GameShopItem>("UIScene/GameShopItem", item => Counts(item.DoubleCoin, item.CoinCount, item.CoinGiftCount, item.JewelCount, item.JewelGiftCount));
		Material[] materials = CreateMaterials();
		UIScene.CreateModelPool();
		CreateRoadPool(materials);
		CreateItemPool();

		Transform root = Child(null, "PlayGameScene").transform;
		root.gameObject.SetActive(false);

		Child(root, "GameData").AddComponent<GameData>();
		MaterialsObject(root, materials);
		SettingMaterial setting = Child(root, "SettingMaterial").AddComponent<SettingMaterial>();
		setting.curveMaterials = materials;
		setting.changInPlayMode = true;

		HurtEffect hurtEffect = UI(root);
		Player(root);
		CameraRig(root);
		Child(root, "CreateRoadManage").AddComponent<CreateRoadManage>();
		Child(root, "CreateItemGroupManage").AddComponent<CreateItemGroupManage>();
		Child(root, "DestroyController").AddComponent<DestroyController>();
		Child(root, "MagicGiftController").AddComponent<MagicGiftController>();
		Child(root, "CollectEffectManager").AddComponent<CollectEffectManager>();
		GameObject spaceGameObj = Space(root);
		Child(root, "PlayGameStart").AddComponent<PlayGameStart>();

		root.gameObject.SetActive(true);
		// Both set their Instance in Awake and are shown only later.
		hurtEffect.gameObject.SetActive(false);
		spaceGameObj.SetActive(false);
	}

	#region Materials

	/// <summary>
	/// The shared scene materials: the base set (#0) the prefabs carry, a set for each vsn that
	/// Materials swaps in, and the flower materials HuaRandom picks from.
	/// </summary>
	private static Material[] CreateMaterials()
	{
		string[] names = { "Wall#0", "Wall#1", "Wall#2", "Wall#3", "Hua#0", "Hua#1", "Hua#2" };
		Material[] materials = new Material[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			materials[i] = new Material();
			materials[i].name = names[i];
		}
		return materials;
	}

	private static void MaterialsObject(Transform root, Material[] materials)
	{
		Materials sets = Child(root, "(Singleton)Materials").AddComponent<Materials>();
		sets.changjingMaterial1 = new[] { materials[1] };
		sets.changjingMaterial2 = new[] { materials[2] };
		sets.changjingMaterial3 = new[] { materials[3] };
		sets.huaMaterial = new[] { materials[4], materials[5], materials[6] };
	}

	private static void Renders(GameObject obj, Material material)
	{
		obj.AddComponent<MeshRenderer>().sharedMaterial = material;
	}

	#endregion

	#region UI

	/// <summary>
	/// The HUD under the UI camera and the boxes under the dialog camera, which UIManager switches
	/// on only while the run is paused or over. The UI sits far from the run, as the physics
	/// stand-in has no layers to keep its button colliders apart.
	/// </summary>
	private static HurtEffect UI(Transform root)
	{
		Transform uiRoot = Child(root, "UIRoot").transform;
		uiRoot.localPosition = new Vector3(0, 10000, 0);

		GameObject uiCamera = Child(uiRoot, "UICamera");
		uiCamera.AddComponent<Camera>().orthographic = true;
		uiCamera.AddComponent<tk2dCamera>();
		GameEventLayerController eventLayer = uiCamera.AddComponent<GameEventLayerController>();
		eventLayer.UICamera = uiCamera.GetComponent<tk2dUICamera>();
		GameObject dialogCamera = Child(uiRoot, "DialogCamera");
		dialogCamera.AddComponent<Camera>().orthographic = true;
		dialogCamera.AddComponent<tk2dCamera>();
		eventLayer.DialogCamera = dialogCamera.AddComponent<tk2dUICamera>();
		Transform hud = uiCamera.transform;
		Transform dialogs = dialogCamera.transform;

		UIManager manager = Child(uiRoot, "UIManager").AddComponent<UIManager>();
		manager.gameObject.AddComponent<GameBackClickManage>();
		manager.dialogCamera = dialogCamera;

		manager.playerUI = PlayerUI(hud);
		manager.missionState = manager.playerUI.MissionState.GetComponent<MissionState>();
		manager.particleManager = manager.playerUI.gameObject.AddComponent<ParticleManager>();
		manager.showMission = Add<ShowMission>(hud, "ShowMission");
		manager.newPlayerGuide = NewPlayerGuide(hud);
		HurtEffect hurtEffect = Child(hud, "HurtEffect").AddComponent<HurtEffect>();
		hurtEffect.redSprite = hurtEffect.gameObject.AddComponent<tk2dSprite>();
		hurtEffect.redSprite.color = new Color(1, 0, 0, 0);
		TipPoolManager(hud);
		Child(hud, "ItemDropManager").AddComponent<ItemDropManager>();

		BlackBGController blackBG = Child(dialogs, "BlackBG").AddComponent<BlackBGController>();
		blackBG.gameObject.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		blackBG.gameObject.AddComponent<MeshRenderer>();
		manager.blackBGController = blackBG;

		manager.pauseBox = Box<PauseBox>(dialogs);
		manager.resumeBox = Box<GameResumeBox>(dialogs);
		manager.resumeBox.NumberText.gameObject.SetActive(false);
		manager.rebornBox = Box<RebornBox>(dialogs);
		manager.roleRelayBox = Box<RoleRelayBox>(dialogs);
		Rows<RoleItemData>(manager.roleRelayBox.RoleContainer, "RoleItem", 0, 6);
		manager.scoreBox = ScoreBox(dialogs);
		manager.gameRewardBox = Box<GameRewardBox>(dialogs);
		RewardItems(manager.gameRewardBox.RewardContainer);
		manager.modelBox = ModelBox(dialogs);
		manager.oneKeyFullLevelBox = Box<GameOneKeyFullLevelBox>(dialogs);
		manager.gameShopBox = Box<GameShopBox>(dialogs);
		manager.gameShopSureBox = Box<GameShopSureBox>(dialogs);
		Counts(manager.gameShopSureBox.DoubleCoin, manager.gameShopSureBox.CoinCount, manager.gameShopSureBox.CoinGiftCount, manager.gameShopSureBox.JewelCount, manager.gameShopSureBox.JewelGiftCount);
		manager.moneyBox = Box<GameMoneyBox>(dialogs);
		manager.giftBox = Box<GameGiftBox>(dialogs);
		Rows<GiftItemData>(manager.giftBox.ItemContainer, "GiftItem", 0, 4);
		manager.gameHelpBox = Box<GameHelpBox>(dialogs);
		manager.protectShieldBox = Box<ProtectShieldBox>(dialogs);
		manager.quitGameBox = Box<QuitGameBox>(dialogs);
		manager.unLockWuJinBox = Box<UnLockWuJinBox>(dialogs);
		manager.gameWaitingBox = Box<GameWaitingBox>(dialogs);
		manager.upgradeGuide = Box<UpgradeGuide>(dialogs);
		manager.rebornGuide = Box<RebornGuide>(dialogs);
		ButtonColliders(dialogs);
		return hurtEffect;
	}

	/// <summary>
	/// A box starts hidden, named after its type; its Show brings it in.
	/// </summary>
	private static T Box<T>(Transform parent) where T : Component
	{
		T box = Child(parent, typeof(T).Name).AddComponent<T>();
		box.gameObject.SetActive(false);
		Wire(box);
		return box;
	}

	/// <summary>
	/// The run's HUD: power-up buttons on the right (the endless mode's two on the bottom bar), the
	/// player's power and skill bars with the coin and score counts on the left, the level's goal
	/// below, the pause button, the skill notices, the power-up countdowns and the distance banner.
	/// </summary>
	private static PlayerUI PlayerUI(Transform hud)
	{
		PlayerUI playerUI = Child(hud, "PlayerUI").AddComponent<PlayerUI>();
		Transform ui = playerUI.transform;
		playerUI.RightSkillPanel = Child(ui, "RightSkillPanel");
		playerUI.BottomSkillPanel = Child(ui, "BottomSkillPanel");
		playerUI.BottomSkillPanel.SetActive(false);
		playerUI.MagnetItemData = ItemButton(playerUI.RightSkillPanel.transform, "MagnetItemData");
		playerUI.ProtectShieldItemData = ItemButton(playerUI.RightSkillPanel.transform, "ProtectShieldItemData");
		playerUI.FullPowerItemData = ItemButton(playerUI.RightSkillPanel.transform, "FullPowerItemData");
		playerUI.OwnSkillItemData = ItemButton(playerUI.RightSkillPanel.transform, "OwnSkillItemData");
		playerUI.MultipleCoinItemData = ItemButton(playerUI.BottomSkillPanel.transform, "MultipleCoinItemData");
		playerUI.InvincibleItemData = ItemButton(playerUI.BottomSkillPanel.transform, "InvincibleItemData");

		playerUI.LeftPanel = Child(ui, "LeftPanel");
		Add<PlayerInfo>(playerUI.LeftPanel.transform, "PlayerInfo");
		CoinCount coinCount = Child(playerUI.LeftPanel.transform, "CoinCount").AddComponent<CoinCount>();
		coinCount.gameObject.AddComponent<tk2dTextMesh>().text = "0";
		coinCount.coinMultiText = Child(coinCount.transform, "CoinMultiText").AddComponent<tk2dTextMesh>();
		coinCount.coinMultiText.gameObject.SetActive(false);
		ScoreCount scoreCount = Child(playerUI.LeftPanel.transform, "ScoreCount").AddComponent<ScoreCount>();
		scoreCount.gameObject.AddComponent<tk2dTextMesh>().text = "0";
		scoreCount.MaxScoreIcon = Child(scoreCount.transform, "MaxScoreIcon");
		scoreCount.MaxScoreIcon.AddComponent<tk2dSprite>().SetSprite("new_record");
		scoreCount.MaxScoreIcon.SetActive(false);

		MissionState missionState = Child(ui, "MissionState").AddComponent<MissionState>();
		missionState.TargetTran = Child(missionState.transform, "TargetTran").transform;
		for (int i = 1; i <= 3; i++)
		{
			Transform star = Child(missionState.TargetTran, "Star" + i).transform;
			Child(star, "Count").AddComponent<tk2dTextMesh>();
			Child(star, "Icon").AddComponent<tk2dSprite>().SetSprite("star");
		}
		Wire(missionState);
		playerUI.MissionState = missionState.gameObject;

		playerUI.PauseBtn = Child(ui, "PauseBtn");
		playerUI.PauseBtn.AddComponent<tk2dSprite>().SetSprite("pause");
		playerUI.ShowSkillTipData = Add<ShowSkillTip>(ui, "ShowSkillTip");
		playerUI.ShowSkillTipData.gameObject.SetActive(false);
		playerUI.ProtectShieldParticle = Particle(ui, "ProtectShieldParticle", true);
		playerUI.OwnSkillParticle = Particle(ui, "OwnSkillParticle", false);
		playerUI.MagnetTimeProgress = Add<UIProgress>(ui, "MagnetTimeProgress");
		playerUI.MagnetTimeProgress.gameObject.SetActive(false);
		playerUI.FullPowerTimeProgress = Add<UIProgress>(ui, "FullPowerTimeProgress");
		playerUI.FullPowerTimeProgress.gameObject.SetActive(false);

		// The endless mode's distance banner waits above the screen.
		GameObject runDistance = Child(ui, "RunDistance");
		runDistance.transform.localPosition = new Vector3(0, 500, 0);
		runDistance.AddComponent<EasyFontTextMesh>();
		runDistance.AddComponent<RunDistance>();
		return playerUI;
	}

	/// <summary>
	/// A power-up button: its icon on the button itself, the icon again, the clipped copy that
	/// shows a charge, and the owned count.
	/// </summary>
	private static UIItemData ItemButton(Transform parent, string name)
	{
		UIItemData item = Child(parent, name).AddComponent<UIItemData>();
		item.gameObject.AddComponent<tk2dSprite>();
		Wire(item);
		return item;
	}

	private static ParticleSystem Particle(Transform parent, string name, bool oneShot)
	{
		ParticleSystem particle = Child(parent, name).AddComponent<ParticleSystem>();
		Stopped(particle, oneShot);
		return particle;
	}

	/// <summary>
	/// A particle object starts switched off; a one-shot plays a second and ends.
	/// </summary>
	private static void Stopped(ParticleSystem particle, bool oneShot)
	{
		particle.gameObject.SetActive(false);
		if (oneShot)
		{
			particle.loop = false;
			particle.duration = 1f;
		}
	}

	private static NewPlayerGuide NewPlayerGuide(Transform hud)
	{
		NewPlayerGuide guide = Child(hud, "NewPlayerGuide").AddComponent<NewPlayerGuide>();
		guide.GuideObj = Child(guide.transform, "GuideObj");
		Transform guideObj = guide.GuideObj.transform;
		guide.arrow = Child(guideObj, "arrow").transform;
		guide.arrow.gameObject.AddComponent<tk2dSprite>().SetSprite("guide_arrow");
		guide.hand = Child(guideObj, "hand").transform;
		guide.hand.gameObject.AddComponent<tk2dSprite>().SetSprite("guide_hand");
		guide.LeftRightText = Child(guideObj, "LeftRightText").AddComponent<EasyFontTextMesh>();
		guide.UpDownText = Child(guideObj, "UpDownText").AddComponent<EasyFontTextMesh>();
		guide.GuideObj.SetActive(false);
		return guide;
	}

	/// <summary>
	/// The floating numbers and the recharge effect come from the "TipPool" pool, whose object sits
	/// on the UI camera.
	/// </summary>
	private static void TipPoolManager(Transform hud)
	{
		SpawnPool pool = PoolManager.Pools.Create("TipPool");
		pool.transform.SetParent(hud, false);
		foreach (string tip in new[] { "DestroyTipItem", "ContinueTipItem", "CoinTipItem", "ScoreTipItem", "AddPowerTipItem", "ReducePowerTipItem" })
		{
			pool.AddPrefab(EngineLoop.CreateAsset(() =>
			{
				TipItemData item = new GameObject(tip).AddComponent<TipItemData>();
				item.numberText = item.gameObject.AddComponent<EasyFontTextMesh>();
				return item.gameObject;
			}));
		}
		pool.AddPrefab(EngineLoop.CreateAsset(() =>
		{
			ChongNengItem item = new GameObject("ChongNengItem").AddComponent<ChongNengItem>();
			item.ChongNeng = Particle(item.transform, "ChongNeng", true);
			item.NengLiang = Particle(item.transform, "NengLiang", false);
			return item.gameObject;
		}));
		Child(hud, "TipPoolManager").AddComponent<TipPoolManager>();
	}

	private static ScoreBox ScoreBox(Transform dialogs)
	{
		ScoreBox box = Child(dialogs, "ScoreBox").AddComponent<ScoreBox>();
		box.gameObject.SetActive(false);

		ScoreXunBaoBox xunBao = Child(box.transform, "ScoreXunBaoBox").AddComponent<ScoreXunBaoBox>();
		xunBao.StarTran = Child(xunBao.transform, "StarTran").transform;
		for (int i = 1; i <= 3; i++)
		{
			Child(Child(xunBao.StarTran, "Star" + i).transform, "Icon").AddComponent<tk2dSprite>().SetSprite("star");
		}
		xunBao.RewardContainer = Child(xunBao.transform, "RewardContainer").transform;
		RewardItems(xunBao.RewardContainer);
		Wire(xunBao);
		SkillList(xunBao.playerSkillBox);
		box.xunBaoBox = xunBao;

		ScoreWuJinBox wuJin = Child(box.transform, "ScoreWuJinBox").AddComponent<ScoreWuJinBox>();
		Wire(wuJin);
		SkillList(wuJin.playerSkillBox);
		box.wuJinBox = wuJin;

		// The ribbons that cross the result screen.
		CaiDaiEffect caiDai = Child(box.transform, "CaiDai").AddComponent<CaiDaiEffect>();
		Wire(caiDai);
		return box;
	}

	/// <summary>
	/// The owned items, one row for each row of ConversionCenterData.
	/// </summary>
	private static void SkillList(GamePlayerSkillBox skillBox)
	{
		Rows<GamePlayerSkillItemData>(skillBox.PlayerSkillList, "SkillItem", 1, ConversionCenterData.Instance.GetDataRow());
	}

	/// <summary>
	/// The four treasure boxes, each with its box sprite.
	/// </summary>
	private static void RewardItems(Transform container)
	{
		for (int i = 0; i < 4; i++)
		{
			GameRewardItemData item = Add<GameRewardItemData>(container, "RewardItem" + i);
			item.BoxSprite.AddComponent<tk2dSprite>();
		}
	}

	/// <summary>
	/// The in-run upgrade screen with its model preview and its background effect.
	/// </summary>
	private static GameModelBox ModelBox(Transform dialogs)
	{
		GameModelBox box = Child(dialogs, "GameModelBox").AddComponent<GameModelBox>();
		box.gameObject.SetActive(false);
		GameUpgradePart upgradePart = Child(box.transform, "GameUpgradePart").AddComponent<GameUpgradePart>();
		upgradePart.modelBox = box;
		Wire(upgradePart);
		FullLevelGifts(upgradePart.GiftListTran);
		box.upgradePart = upgradePart;
		box.gameUIBG = Add<GameBackgroudEffect>(box.transform, "GameBackgroudEffect");
		box.gameUIBG.CirclePartile.gameObject.SetActive(false);
		box.ModelCamera = Child(box.transform, "ModelCamera");
		box.ModelCamera.AddComponent<Camera>();
		box.ModelCamera.SetActive(false);
		Wire(box);
		return box;
	}

	#endregion

	#region Player and camera

	/// <summary>
	/// The runner: its collider stands 2 high, 0.8 wide; the model comes from the ModelPool at Init.
	/// </summary>
	private static void Player(Transform root)
	{
		GameObject player = Child(root, "Player");
		CharacterController character = player.AddComponent<CharacterController>();
		character.center = new Vector3(0, 1, 0);
		character.height = 2;
		character.radius = 0.4f;
		PlayerController controller = player.AddComponent<PlayerController>();
		player.AddComponent<RoadCheck>();
		player.AddComponent<RoadTypeCheck>();
		player.AddComponent<TurnDirectionController>();

		controller.playerParticleManager = Add<PlayerParticleManager>(player.transform, "PlayerParticleManager");
		foreach (FieldInfo field in typeof(PlayerParticleManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Stopped((ParticleSystem)field.GetValue(controller.playerParticleManager), System.Array.IndexOf(OneShotParticles, field.Name) >= 0);
		}

		ShadowController shadow = Child(player.transform, "Shadow").AddComponent<ShadowController>();
		shadow.transform.localPosition = new Vector3(0, 0.2f, 0);
		shadow.sprite = shadow.gameObject.AddComponent<tk2dSprite>();
		controller.shadowController = shadow;

		controller.invincibleCheck = Child(player.transform, "InvincibleCheck");
		controller.invincibleCheck.AddComponent<InvincibleCheck>();
		Trigger(controller.invincibleCheck, new Vector3(2, 2.5f, 3), new Vector3(0, 1.25f, 0));
		controller.invincibleCheck.SetActive(false);

		controller.reduceHideItem = Child(player.transform, "ReduceHideItem");
		controller.reduceHideItem.AddComponent<ReduceHideItem>();
		Trigger(controller.reduceHideItem, new Vector3(8, 4, 1), new Vector3(0, 2, 0));
		controller.reduceHideItem.SetActive(false);

		controller.newPlayerGuideCheck = Child(player.transform, "NewPlayerGuideCheck");
		Trigger(controller.newPlayerGuideCheck, new Vector3(1, 2, 1), new Vector3(0, 1, 0));

		// Items start their animations 60 ahead: a car coming at 25 meets the runner a second later.
		GameObject itemAnimationCheck = Child(player.transform, "ItemAnimationCheck");
		itemAnimationCheck.transform.localPosition = new Vector3(0, 0, 60);
		itemAnimationCheck.AddComponent<ItemAnimationCheck>();
		Trigger(itemAnimationCheck, new Vector3(8, 6, 1), new Vector3(0, 3, 0));
	}

	/// <summary>
	/// The rig follows the player; the player camera on it looks down a little.
	/// </summary>
	private static void CameraRig(Transform root)
	{
		GameObject rig = Child(root, "CameraFollow");
		rig.AddComponent<CameraFollow>();
		GameObject playerCamera = Child(rig.transform, "PlayerCamera");
		playerCamera.tag = "MainCamera";
		playerCamera.transform.localRotation = Quaternion.Euler(15, 0, 0);
		playerCamera.AddComponent<Camera>();
		playerCamera.AddComponent<CameraController>();
		HitScreenEffect hitScreen = Child(playerCamera.transform, "HitScreenEffect").AddComponent<HitScreenEffect>();
		hitScreen.HitMonster = Child(hitScreen.transform, "HitMonster").transform;
		hitScreen.HitMonster.gameObject.SetActive(false);
	}

	private static BoxCollider Trigger(GameObject obj, Vector3 size, Vector3 center)
	{
		BoxCollider box = obj.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		box.center = center;
		return box;
	}

	private static BoxCollider Trigger(GameObject obj, string tag, Vector3 size, Vector3 center)
	{
		obj.tag = tag;
		return Trigger(obj, size, center);
	}

	#endregion

	#region Road pool

	/// <summary>
	/// "RoadPool": the road pieces by vsn, and the buildings, wall decorations and environments
	/// StraightRoad dresses them with.
	/// </summary>
	private static void CreateRoadPool(Material[] materials)
	{
		SpawnPool pool = PoolManager.Pools.Create("RoadPool");
		Material wall = materials[0];
		Material hua = materials[4];
		for (int vsn = 1; vsn <= 2; vsn++)
		{
			pool.AddPrefab(Asset("Road#" + vsn, road =>
			{
				road.AddComponent<StraightRoad>();
				Transform lanes = Child(road.transform, "roads").transform;
				foreach (string lane in new[] { "Left", "Center", "Right" })
				{
					Child(lanes, lane);
				}
				Trigger(Child(road.transform, "EnterRoadCollider"), "EnterRoadCollider", new Vector3(8, 6, 1), new Vector3(0, 3, 0));
				GameObject leave = Child(road.transform, "LeaveRoadCollider");
				leave.transform.localPosition = new Vector3(0, 0, RoadConst.RoadEachLength);
				Trigger(leave, "LeaveRoadCollider", new Vector3(8, 6, 1), new Vector3(0, 3, 0));
			}));

			pool.AddPrefab(Asset("OfficeBuilding_1#" + vsn, building =>
			{
				GameObject body = Child(building.transform, "Building");
				BoxCollider box = body.AddComponent<BoxCollider>();
				box.size = new Vector3(6, 4, RoadConst.RoadEachLength);
				box.center = new Vector3(0, 2, RoadConst.RoadEachLength / 2);
				Renders(body, wall);
				Child(body.transform, "PingJieEnd").AddComponent<PingJie>();
			}));
			pool.AddPrefab(Asset("CorridorBuilding_1#" + vsn, building =>
			{
				for (int i = 1; i <= 3; i++)
				{
					GameObject body = Child(building.transform, "Building" + i);
					Renders(body, wall);
					Child(body.transform, "PingJieEnd").AddComponent<PingJie>();
				}
			}));

			for (int index = 1; index <= 2; index++)
			{
				bool withLights = index == 1;
				pool.AddPrefab(Asset("OfficeWallDecorate_" + index + "#" + vsn, decorate =>
				{
					Transform top = Child(decorate.transform, "Top").transform;
					Renders(top.gameObject, wall);
					if (withLights)
					{
						Transform lights = Child(top, "DengGroup").transform;
						Child(lights, "DengGroup1");
						Child(lights, "DengGroup2");
					}
				}));
			}

			for (int index = 1; index <= 6; index++)
			{
				pool.AddPrefab(Asset("OfficeEnvironment_" + index + "#" + vsn, environment =>
				{
					foreach (string side in new[] { "Left", "Right", "Center" })
					{
						GameObject part = Child(environment.transform, side);
						Renders(Child(part.transform, "VSN"), wall);
						// A flower pot of a random flower, and a bed of which one kind grows.
						GameObject pot = Child(part.transform, "Hua");
						Renders(pot, hua);
						pot.AddComponent<HuaRandom>();
						Transform bed = Child(part.transform, "Huas").transform;
						for (int i = 1; i <= 3; i++)
						{
							Child(bed, "Hua" + i);
						}
						bed.gameObject.AddComponent<HuasRandom>();
					}
				}));
			}
		}

		for (int index = 1; index <= 5; index++)
		{
			pool.AddPrefab(Asset("CorridorWallDecorate_" + index, decorate =>
			{
				Renders(Child(decorate.transform, "Left"), wall);
				Renders(Child(decorate.transform, "Right"), wall);
				for (int lanes = 1; lanes <= 3; lanes++)
				{
					Child(decorate.transform, "Offset" + lanes).transform.localPosition = new Vector3(-RoadConst.MainWidth * (lanes + 1) / 2f, 0, 0);
				}
			}));
		}
	}

	private static GameObject Asset(string name, System.Action<GameObject> build)
	{
		return EngineLoop.CreateAsset(() =>
		{
			GameObject obj = new GameObject(name);
			build(obj);
			return obj;
		});
	}

	#endregion

	#region Item pool

	/// <summary>
	/// "ItemPool": the item group, the run items the groups list (tagged Item, a trigger box the
	/// player touches), the gifts and particles MagicGiftController spawns, the road pieces' barriers
	/// and doors, and the UI drops and mission icons.
	/// </summary>
	private static void CreateItemPool()
	{
		SpawnPool pool = PoolManager.Pools.Create("ItemPool");
		pool.AddPrefab(Asset("ItemGroup", group =>
		{
			group.AddComponent<ItemGroup>();
			Trigger(Child(group.transform, "LeaveItemGroupCollider"), "LeaveItemGroupCollider", new Vector3(8, 6, 2), new Vector3(0, 3, 0));
		}));

		Vector3 pickup = Vector3.one;
		Vector3 pickupCenter = new Vector3(0, 0.5f, 0);
		pool.AddPrefab(Item<Coin>("Coin", ItemType.Coin, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddPowerItem>("RedBottle", ItemType.RedBottle, pickup, pickupCenter));
		// On a level with a LevelGift this bottle offers the level's help (GameHelpBox) instead.
		pool.AddPrefab(Item<NewAddPowerItem>("KouFeiRedBottle", ItemType.RedBottle, pickup, pickupCenter, bottle => bottle.isKouFei = true));
		pool.AddPrefab(Item<Magnet>("Magnet", ItemType.Magnet, pickup, pickupCenter));
		pool.AddPrefab(Item<MultipleCoin>("MultipleCoin", ItemType.MultipleCoin, pickup, pickupCenter));
		pool.AddPrefab(Item<ProtectShield>("ProtectShield", ItemType.ProtectShield, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddCoinItem>("SilverIcon", ItemType.SilverIcon, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddCoinItem>("GoldenIcon", ItemType.GoldenIcon, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddDestroyItem>("Xin", ItemType.Xin, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddScoreItem>("PinkPackage", ItemType.PinkPackage, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddScoreItem>("Trophy", ItemType.Trophy, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddScoreItem>("ColorStar", ItemType.ColorStar, pickup, pickupCenter));
		pool.AddPrefab(Item<NewAddEnlagerItem>("NewAddEnlagerItem", ItemType.Score, pickup, pickupCenter));
		pool.AddPrefab(Item<PreWinItem>("PreWinItem", ItemType.Score, pickup, pickupCenter));
		pool.AddPrefab(Item<QuickChang>("QuickChangEnter", ItemType.Null, new Vector3(6, 4, 1), new Vector3(0, 2, 0), item => Gate(item, QuickChang.ChangeType.Enter)));
		pool.AddPrefab(Item<QuickChang>("QuickChangLeave", ItemType.Null, new Vector3(6, 4, 1), new Vector3(0, 2, 0), item => Gate(item, QuickChang.ChangeType.Leave)));

		// The new player's guide steps (GuideLeft, GuideRight, GuideJump, GuideRoll): untagged boxes
		// across the road that only the runner's new-player check sets off.
		foreach (GuideType guideType in System.Enum.GetValues(typeof(GuideType)))
		{
			pool.AddPrefab(Asset("Guide" + guideType, step =>
			{
				Trigger(step, new Vector3(8, 6, 1), new Vector3(0, 3, 0));
				step.AddComponent<NewPlayerGuideItem>().guideType = guideType;
			}));
		}

		// Jumped over: the top stays below the rolled-up runner's 0.8; rolled under: it starts above.
		Vector3 low = new Vector3(1.6f, 0.8f, 1);
		Vector3 lowCenter = new Vector3(0, 0.4f, 0);
		Vector3 high = new Vector3(1.6f, 1.4f, 0.6f);
		Vector3 highCenter = new Vector3(0, 1.9f, 0);
		Vector3 block = new Vector3(1.6f, 2, 1);
		Vector3 blockCenter = new Vector3(0, 1, 0);
		pool.AddPrefab(Obstacle<ObstacleBase>("JumpObstacle", ItemType.JumpObstacle, low, lowCenter, 20, false));
		pool.AddPrefab(Obstacle<ObstacleBase>("RollObstacle", ItemType.RollObstacle, high, highCenter, 20, false));
		pool.AddPrefab(Obstacle<ObstacleBase>("Blackboard", ItemType.Blackboard, high, highCenter, 20, false));
		pool.AddPrefab(Obstacle<ObstacleBase>("CommonObstacle", ItemType.CommonObstacle, block, blockCenter, 20, true));
		pool.AddPrefab(Obstacle<ObstacleBase>("SandBag", ItemType.SandBag, block, blockCenter, 20, false));
		pool.AddPrefab(Obstacle<ObstacleBase>("Clown", ItemType.Clown, block, blockCenter, 20, false));
		pool.AddPrefab(Obstacle<ObstacleBase>("QuanTou", ItemType.QuanTou, block, blockCenter, 20, false));
		pool.AddPrefab(Obstacle<Chomper>("Chomper", ItemType.Chomper, block, blockCenter, 20, true));
		pool.AddPrefab(Obstacle<MovingObstacle>("CarObstacle", ItemType.CarObstacle, new Vector3(1.6f, 2, 3), blockCenter, 30, false));
		pool.AddPrefab(Obstacle<QiangBi>("QiangBi", ItemType.QiangBi, new Vector3(0.3f, 3, 40), new Vector3(0, 1.5f, 0), 20, false));

		foreach (MagicParticleType particle in System.Enum.GetValues(typeof(MagicParticleType)))
		{
			pool.AddPrefab(Asset(particle.ToString(), obj => obj.AddComponent<ParticleSystem>().loop = false));
		}

		string[] decorations =
		{
			"DangBanToCorridorBig", "DangBanToElevatorBig", "DangBanElevatorBig", "DangBanOfficeToCorridorClose", "DiFu",
			"DoorOfficeToCorridor1", "DoorOfficeToCorridor2", "DoorOfficeToCorridor3",
			"DoorCorridorToOffice1", "DoorCorridorToOffice2", "DoorCorridorToOffice3"
		};
		foreach (string decoration in decorations)
		{
			pool.AddPrefab(Asset(decoration, obj => obj.AddComponent<MeshRenderer>()));
		}

		pool.AddPrefab(Asset("UICoin", coin =>
		{
			coin.AddComponent<tk2dSprite>().SetSprite("coin");
			coin.AddComponent<CollectEffect>();
		}));
		pool.AddPrefab(Asset("UIFruit", fruit =>
		{
			fruit.AddComponent<tk2dSprite>();
			fruit.AddComponent<ItemDropEffect>();
		}));
		pool.AddPrefab(Asset("UIMissionIcon", icon =>
		{
			UIMissinAnim anim = icon.AddComponent<UIMissinAnim>();
			anim.IconSprite = Child(icon.transform, "IconSprite").AddComponent<tk2dSprite>();
		}));
	}

	/// <summary>
	/// The gate into or out of the effect scene: a halo until it is passed, then a burst. The magnet
	/// leaves it standing.
	/// </summary>
	private static void Gate(QuickChang gate, QuickChang.ChangeType changeType)
	{
		gate.curChangType = changeType;
		gate.isCanBeAbsorb = false;
		gate.particleBombTran.gameObject.SetActive(false);
	}

	private static GameObject Item<T>(string name, ItemType itemType, Vector3 size, Vector3 center, System.Action<T> finish = null) where T : ItemBase
	{
		return Asset(name, obj =>
		{
			Trigger(obj, "Item", size, center);
			T item = obj.AddComponent<T>();
			item.itemType = itemType;
			Effects(item);
			if (finish != null)
			{
				finish(item);
			}
		});
	}

	private static GameObject Obstacle<T>(string name, ItemType itemType, Vector3 size, Vector3 center, float reducePlayerPower, bool canBeXieTui) where T : ObstacleBase
	{
		return Item<T>(name, itemType, size, center, obstacle =>
		{
			obstacle.reducePlayerPower = reducePlayerPower;
			obstacle.canBeXieTui = canBeXieTui;
			// The model that spins when the obstacle is kicked aside.
			Child(obstacle.transform, "Modle");
		});
	}

	/// <summary>
	/// An item's animation plays on the item itself; its particles and effect parts are children
	/// that start switched off.
	/// </summary>
	private static void Effects(ItemBase item)
	{
		foreach (FieldInfo field in item.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(Animation))
			{
				field.SetValue(item, item.gameObject.AddComponent<Animation>());
			}
			else if (field.FieldType == typeof(ParticleSystem))
			{
				field.SetValue(item, Particle(item.transform, field.Name, false));
			}
			else if (field.FieldType == typeof(Transform) && field.DeclaringType != typeof(ObstacleBase))
			{
				field.SetValue(item, Child(item.transform, field.Name).transform);
			}
		}
	}

	#endregion

	#region Space

	/// <summary>
	/// The space stage: its data, managers and clouds outside, the stage itself (the space player
	/// with its checks) in SpaceGameObj, which is switched off once its Awake has run.
	/// </summary>
	private static GameObject Space(Transform root)
	{
		SpaceGameData data = Child(root, "SpaceGameData").AddComponent<SpaceGameData>();
		data.BeiJingPs = Particle(data.transform, "BeiJingPs", false);
		Child(root, "(Singleton)SpaceCreateItemGroupManager").AddComponent<SpaceCreateItemGroupManager>();
		CreateSpaceItemPool();

		GameObject spaceGameObj = Child(root, "SpaceGameObj");
		Child(root, "(Singleton)SpaceGameController").AddComponent<SpaceGameController>().SpaceGameObj = spaceGameObj;

		SpacePlayerController player = Child(spaceGameObj.transform, "SpacePlayer").AddComponent<SpacePlayerController>();
		GameObject model = Child(player.transform, "Model");
		model.AddComponent<Animator>();
		player.animatorController = model.AddComponent<AnimatorManager>();
		player.FeiXingParticle = Particle(player.transform, "FeiXingParticle", false);
		player.JinBiParticle = Particle(player.transform, "JinBiParticle", true);
		player.JinBiDaParticle = Particle(player.transform, "JinBiDaParticle", true);
		player.JiFenParticle = Particle(player.transform, "JiFenParticle", true);
		GameObject itemCheck = Child(player.transform, "SpaceItemTypeCheck");
		itemCheck.AddComponent<SpaceItemTypeCheck>();
		Trigger(itemCheck, new Vector3(40, 40, 100), Vector3.zero);
		GameObject magnetCheck = Child(player.transform, "SpaceMagnetCheck");
		magnetCheck.AddComponent<SpaceMagnetCheck>();
		Trigger(magnetCheck, new Vector3(100, 200, 100), new Vector3(0, 100, 0));
		GameObject animationCheck = Child(player.transform, "SpaceItemAnimationCheck");
		animationCheck.transform.localPosition = new Vector3(0, 600, 0);
		animationCheck.AddComponent<SpaceItemAnimationCheck>();
		Trigger(animationCheck, new Vector3(400, 40, 100), Vector3.zero);
		GameObject groupCheck = Child(player.transform, "SpaceItemGroupCheck");
		groupCheck.AddComponent<SpaceItemGroupCheck>();
		Trigger(groupCheck, new Vector3(40, 40, 100), Vector3.zero);

		// The clouds and the check that takes them back stay on after leaving, so the clouds left
		// over move off at cloudSpeed and are despawned.
		GameObject cloudCheck = Child(root, "SpaceCloudCheck");
		cloudCheck.AddComponent<SpaceCloudCheck>();
		Trigger(cloudCheck, new Vector3(40, 40, 100), Vector3.zero);
		SpawnPool clouds = PoolManager.Pools.Create("SpaceCloud");
		clouds.transform.SetParent(root, false);
		clouds.AddPrefab(Asset("Cloud1", cloud =>
		{
			cloud.AddComponent<SpaceCloudMove>();
			Trigger(Child(cloud.transform, "SpaceCloudEnter"), "SpaceCloudEnter", new Vector3(1000, 40, 100), Vector3.zero);
			GameObject leave = Child(cloud.transform, "SpaceCloudLeave");
			leave.transform.localPosition = new Vector3(0, 1000, 0);
			Trigger(leave, "SpaceCloudLeave", new Vector3(1000, 40, 100), Vector3.zero);
		}));
		return spaceGameObj;
	}

	private static void CreateSpaceItemPool()
	{
		SpawnPool pool = PoolManager.Pools.Create("SpaceItemPool");
		Vector3 wide = new Vector3(400, 40, 100);
		pool.AddPrefab(Asset("SpaceItemGroup", group =>
		{
			group.AddComponent<SpaceItemGroup>();
			Trigger(Child(group.transform, "LeaveItemGroupCollider"), "LeaveItemGroupCollider", wide, Vector3.zero);
			Trigger(Child(group.transform, "EnterItemGroupCollider"), "EnterItemGroupCollider", wide, Vector3.zero);
		}));
		Vector3 small = new Vector3(40, 40, 40);
		pool.AddPrefab(SpaceItem<SpaceCoin>("SpaceCoin", small));
		pool.AddPrefab(SpaceItem<SpaceNewAddCoinItem>("SpaceSilverIcon", small));
		pool.AddPrefab(SpaceItem<SpaceNewAddCoinItem>("SpaceGoldenIcon", small));
		pool.AddPrefab(SpaceItem<SpaceNewAddScoreItem>("SpacePinkPackage", small));
		pool.AddPrefab(SpaceItem<SpaceNewAddScoreItem>("SpaceTrophy", small));
		pool.AddPrefab(SpaceItem<SpaceNewAddScoreItem>("SpaceColorStar", small));
		pool.AddPrefab(SpaceItem<SpaceLeave>("SpaceLeave", wide));
	}

	private static GameObject SpaceItem<T>(string name, Vector3 size) where T : SpaceItemBase
	{
		return Asset(name, obj =>
		{
			Trigger(obj, "Item", size, Vector3.zero);
			obj.AddComponent<T>();
		});
	}

	#endregion
}
