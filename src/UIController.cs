/*
 * Tracks which UI box is on screen and routes show, hide and Android back-key requests to the
 * matching box. Start runs Init, which on the first entry in the process also spawns the
 * PlatformSetting and LoadingPage prefabs and then initialises the boxes. Show stores the current
 * box as the new box's preBoxType before switching curBoxType, and Hide restores curBoxType from
 * that stored value, so each box returns to whatever opened it. Each Show also sets the input
 * raycast layer through UIEventLayerController, and the back key dispatches on curBoxType.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
	
	/// <summary>
	/// Assigned in Awake, so other scripts can rely on it only after this object's Awake has run.
	/// </summary>
	public static UIController Instance;
	public UIBoxBase mainInterface;
	public UIBoxBase modelBox;				
	public UIBoxBase settingBox;				
	public UIBoxBase complainBox;				
	public UIBoxBase quitGameBox;				
	public UIBoxBase shopBox;
	public UIBoxBase shopSureBox;
	public UIBoxBase conversionCenterBox;
	public UIBoxBase duplicateBox;
	public UIBoxBase strengthBox;
	public UIBoxBase giftBox;
	public UIBoxBase levelInfoBox;
	public UIBoxBase lockLevelBox;
	public UIBoxBase aoteJiazhuBox;
	public UIBoxBase signinBox;
	public UIBoxBase lockWuJinBox;
	public UIBoxBase achievementBox;
	public UIBoxBase keyConversionBox;
	public UIBoxBase playerSkillBox;
	public UIBoxBase oneKeyFullLevelBox;
	public UIBoxBase playerWakeUpBox;
	public UIBoxBase activityNoticeBox;
	public UIBoxBase oneKeySkillFullLevelBox;
	public UIBoxBase doubleCoinBox;
	public UIBoxBase niuDanBox;
	public UIBoxBase waitingBox;
	/// <summary>
	/// The box the back key acts on: Show sets it to the requested type and Hide rolls it back to
	/// the hidden box's preBoxType.
	/// </summary>
	public UIBoxType curBoxType;
	public MoneyBox moneyBox;
	public UIBlackBGController uiBlackBGController;
	public BackgroundEffect UIBG;

	/// <summary>
	/// Static, so once cleared it stays false across scene reloads for the rest of the process,
	/// which keeps the platform and loading prefabs from being spawned a second time.
	/// </summary>
	static public bool FirstIn = true;

	public Camera UICamera;
	public Camera DialogCamera;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}

	void Start()
    {
		Init();
	}

    void Init()
    {
		if (FirstIn)
        {
			FirstIn = false;
			// Resources.Load returns a plain Object; the cast to GameObject holds only if the
			// asset at this path is a GameObject prefab.
			var platformSetting = (GameObject)Instantiate(Resources.Load("UIScene/PlatformSetting"));
			platformSetting.transform.position = Vector3.zero;
			platformSetting.SetActive(true);
			var loadingPage = (GameObject)Instantiate(Resources.Load("UIScene/LoadingPage"));
			loadingPage.transform.position = Vector3.zero;
			loadingPage.SetActive(true);
		}

		// These Init calls run in Start, after every object's Awake, so the boxes can use
		// singletons that are assigned in Awake.
		mainInterface.Init();
		modelBox.Init();
		conversionCenterBox.Init();
		shopBox.Init();
		shopSureBox.Init();
		duplicateBox.Init();
		keyConversionBox.Init();
		strengthBox.Init();
		giftBox.Init();
		settingBox.Init();
		complainBox.Init();
		aoteJiazhuBox.Init();
		signinBox.Init();
		achievementBox.Init();
		levelInfoBox.Init();
		lockLevelBox.Init();
		oneKeySkillFullLevelBox.Init();
		activityNoticeBox.Init();
		playerSkillBox.Init();
		oneKeyFullLevelBox.Init();
		playerWakeUpBox.Init();
		doubleCoinBox.Init();
		niuDanBox.Init();
		waitingBox.Init();
		uiBlackBGController.Init();

		// Starting at the main interface means the first Show records MainInterface as its box's
		// preBoxType.
		curBoxType = UIBoxType.MainInterface;
    }

	/// <summary>
	/// Opens the box for boxType, stores the previous curBoxType in its preBoxType and sets the
	/// raycast layer to UI, Dialog or SecondDialog. For example, from ModelBox, Show(ShopBox) sets
	/// shopBox.preBoxType to ModelBox, curBoxType to ShopBox and the layer to Dialog.
	/// </summary>
	public void Show(UIBoxType boxType)
	{
		switch (boxType)
		{
			// The three full-screen cases also restyle UIBG. The main interface hides the money
			// bar and uses the colour background with the kiss particle, while ModelBox and
			// DuplicateBox show the money bar with the blue background and differ only in the
			// light.
			case UIBoxType.MainInterface:
				mainInterface.preBoxType = curBoxType;
				mainInterface.Show();
				moneyBox.Hide();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
				UIBG.ShowColorBg();
				UIBG.ShowLight(false);
				UIBG.ShowKissParticle();
				break;
			case UIBoxType.ModelBox:
				modelBox.preBoxType = curBoxType;
				modelBox.Show();
				moneyBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
				UIBG.ShowBlueBg();
				UIBG.ShowLight(true);
				UIBG.ShowCirclePartile();
				break;
			case UIBoxType.SettingBox:
				settingBox.preBoxType = curBoxType;
				settingBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.ComplainBox:
				complainBox.preBoxType = curBoxType;
				complainBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.QuitGameBox:
				// Only the Default channel shows the in-game confirmation. Any other channel saves
				// player data and hands the exit to PlatformSetting.ExitGame, returning early so
				// curBoxType is left unchanged.
				if (PlatformSetting.Instance.ChannelType == ChannelItemType.Default)
				{
					quitGameBox.preBoxType = curBoxType;
					quitGameBox.Show();
					MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				}
				else
				{
					SingletonBase<PlayerData>.Instance.SaveData();
					PlatformSetting.Instance.ExitGame();
					return;
				}
				
				break;
			case UIBoxType.KeyConversionBox:
				keyConversionBox.preBoxType = curBoxType;
				keyConversionBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.SecondDialog);
				break;
			case UIBoxType.ConversionCenterBox:
				conversionCenterBox.preBoxType = curBoxType;
				conversionCenterBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.ShopBox:
				shopBox.preBoxType = curBoxType;
				shopBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.ShopSureBox:
				shopSureBox.preBoxType = curBoxType;
				shopSureBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.SecondDialog);
				break;
			case UIBoxType.DuplicateBox:
				duplicateBox.preBoxType = curBoxType;
				duplicateBox.Show();
				moneyBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
				UIBG.ShowBlueBg();
				UIBG.ShowLight(false);
				UIBG.ShowCirclePartile();
				break;
			case UIBoxType.StrengthBox:
				// StrengthBox always records DuplicateBox as its predecessor, whatever is on
				// screen, so hiding it returns curBoxType to DuplicateBox.
				strengthBox.preBoxType = UIBoxType.DuplicateBox;
				strengthBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.GiftBox:
				giftBox.preBoxType = curBoxType;
				giftBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.SecondDialog);
				break;
			case UIBoxType.LevelInfoBox:
				levelInfoBox.preBoxType = curBoxType;
				levelInfoBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.LockLevelBox:
				lockLevelBox.preBoxType = curBoxType;
				lockLevelBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.AoteJiazhuBox:
				aoteJiazhuBox.preBoxType = curBoxType;
				aoteJiazhuBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.LockWuJinBox:
				lockWuJinBox.preBoxType = curBoxType;
				lockWuJinBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.AchievementBox:
				achievementBox.preBoxType = curBoxType;
				achievementBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.ActivityNoticeBox:
				activityNoticeBox.preBoxType = curBoxType;
				activityNoticeBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.OneKeySkillFullLevelBox:
				oneKeySkillFullLevelBox.preBoxType = curBoxType;
				oneKeySkillFullLevelBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.SecondDialog);
				break;
			case UIBoxType.PlayerSkillBox:
				playerSkillBox.preBoxType = curBoxType;
				playerSkillBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.OneKeyFullLevelBox:
				oneKeyFullLevelBox.preBoxType = curBoxType;
				oneKeyFullLevelBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.PlayerWakeUpBox:
				playerWakeUpBox.preBoxType = curBoxType;
				playerWakeUpBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.DoubleCoinBox:
				doubleCoinBox.preBoxType = curBoxType;
				doubleCoinBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.NiuDanBox:
				niuDanBox.preBoxType = curBoxType;
				niuDanBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			case UIBoxType.SigninBox:
				signinBox.preBoxType = curBoxType;
				signinBox.Show();
				MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
				break;
			
		}
		// Reached by every case except the non-Default quit path, so the requested type becomes
		// current even when no case above matched it.
		curBoxType = boxType;
	}

	/// <summary>
	/// Only rewinds curBoxType, and the box animates and deactivates itself.
	/// QuitGameBoxControl.Hide, for example, calls this and then tweens out. MainInterface and
	/// ModelBox leave curBoxType as it is.
	/// </summary>
	public void Hide(UIBoxType boxType)
    {
		switch (boxType)
		{
			case UIBoxType.MainInterface:
				break;
			case UIBoxType.ModelBox:
				break;
			case UIBoxType.SettingBox:
				curBoxType = settingBox.preBoxType;
				break;
			case UIBoxType.QuitGameBox:
				curBoxType = quitGameBox.preBoxType;
				break;
			case UIBoxType.KeyConversionBox:
				curBoxType = keyConversionBox.preBoxType;
				break;
			case UIBoxType.ShopBox:
				curBoxType = shopBox.preBoxType;
				break;
			case UIBoxType.ShopSureBox:
				curBoxType = shopSureBox.preBoxType;
				break;
			case UIBoxType.ConversionCenterBox:
				curBoxType = conversionCenterBox.preBoxType;
				break;
			case UIBoxType.DuplicateBox:
				// DuplicateBox and LevelInfoBox return to fixed types, ModelBox and DuplicateBox,
				// instead of reading their stored preBoxType.
				curBoxType = UIBoxType.ModelBox;
				break;
			case UIBoxType.StrengthBox:
				curBoxType = strengthBox.preBoxType;
				break;
			case UIBoxType.GiftBox:
				curBoxType = giftBox.preBoxType;
				break;
			case UIBoxType.LevelInfoBox:
				curBoxType = UIBoxType.DuplicateBox;
				break;
			case UIBoxType.LockLevelBox:
				curBoxType = lockLevelBox.preBoxType;
				break;
			case UIBoxType.AoteJiazhuBox:
				curBoxType = aoteJiazhuBox.preBoxType;
				break;
			case UIBoxType.LockWuJinBox:
				curBoxType = lockWuJinBox.preBoxType;
				break;
			case UIBoxType.AchievementBox:
				curBoxType = achievementBox.preBoxType;
				break;
			case UIBoxType.ActivityNoticeBox:
				curBoxType = activityNoticeBox.preBoxType;
				break;
			case UIBoxType.OneKeySkillFullLevelBox:
				curBoxType = oneKeySkillFullLevelBox.preBoxType;
				break;
			case UIBoxType.PlayerSkillBox:
				curBoxType = playerSkillBox.preBoxType;
				break;
			case UIBoxType.OneKeyFullLevelBox:
				curBoxType = oneKeyFullLevelBox.preBoxType;
				break;
			case UIBoxType.PlayerWakeUpBox:
				curBoxType = playerWakeUpBox.preBoxType;
				break;
			case UIBoxType.DoubleCoinBox:
				curBoxType = doubleCoinBox.preBoxType;
				break;
			case UIBoxType.NiuDanBox:
				curBoxType = niuDanBox.preBoxType;
				break;
			case UIBoxType.SigninBox:
				curBoxType = signinBox.preBoxType;
				break;
			case UIBoxType.ComplainBox:
				curBoxType = complainBox.preBoxType;
				break;
		}
	}

	/// <summary>
	/// Handles PublicSceneObject.AndroidBackKeyEvent while this component is enabled and forwards
	/// the key to the box named by curBoxType. curBoxType must therefore match the box actually on
	/// screen, or back acts on the wrong one.
	/// </summary>
	void AndroidBackOnClick()
    {
		switch (curBoxType)
		{
			case UIBoxType.MainInterface:
				mainInterface.Back();
				break;
			case UIBoxType.ModelBox:
				modelBox.Back();
				break;
			case UIBoxType.SettingBox:
				settingBox.Back();
				break;
			case UIBoxType.QuitGameBox:
				{
					quitGameBox.Back();
					break;
				}
			case UIBoxType.KeyConversionBox:
				keyConversionBox.Back();
				break;
			case UIBoxType.ShopBox:
				shopBox.Back();
				break;
			case UIBoxType.ConversionCenterBox:
				conversionCenterBox.Back();
				break;
			case UIBoxType.DuplicateBox:
				duplicateBox.Back();
				break;
			case UIBoxType.StrengthBox:
				strengthBox.Back();
				break;
			case UIBoxType.GiftBox:
				giftBox.Back();
				break;
			case UIBoxType.LevelInfoBox:
				levelInfoBox.Back();
				break;
			case UIBoxType.LockLevelBox:
				lockLevelBox.Back();
				break;
			case UIBoxType.AoteJiazhuBox:
				aoteJiazhuBox.Back();
				break;
			case UIBoxType.LockWuJinBox:
				lockWuJinBox.Back();
				break;
			case UIBoxType.OneKeyFullLevelBox:
				// This case closes the box through the OneKeyFullLevelBox singleton's Hide rather
				// than calling Back on the field.
				OneKeyFullLevelBox.Instance.Hide();
				break;
			case UIBoxType.AchievementBox:
				achievementBox.Back();
				break;
			case UIBoxType.ActivityNoticeBox:
				activityNoticeBox.Back();
				break;
			case UIBoxType.OneKeySkillFullLevelBox:
				oneKeySkillFullLevelBox.Back();
				break;
			case UIBoxType.PlayerSkillBox:
				playerSkillBox.Back();
				break;
			case UIBoxType.ShopSureBox:
				shopSureBox.Back();
				break;
			case UIBoxType.PlayerWakeUpBox:
				playerWakeUpBox.Back();
				break;
			case UIBoxType.DoubleCoinBox:
				doubleCoinBox.Back();
				break;
			case UIBoxType.NiuDanBox:
				niuDanBox.Back();
				break;
			case UIBoxType.ComplainBox:
				complainBox.Back();
				break;
			case UIBoxType.SigninBox:
				signinBox.Back();
				break;
		}
	}

	/// <summary>
	/// Pairing this subscription with the removal in OnDisable keeps the static event from calling,
	/// or holding a reference to, a controller that is disabled or destroyed.
	/// </summary>
	void OnEnable()
    {
		PublicSceneObject.AndroidBackKeyEvent += AndroidBackOnClick;
	}

	void OnDisable()
    {
		PublicSceneObject.AndroidBackKeyEvent -= AndroidBackOnClick;

	}

	/// <summary>
	/// Turns off the main UI camera and limits the dialog camera to rendering layer 14 only, the
	/// same bit UIEventLayerController uses for ThirdDialog.
	/// </summary>
	public void HideOtherCamera()
    {
		UICamera.enabled = false;
		DialogCamera.cullingMask = 1 << 14;
	}
}
