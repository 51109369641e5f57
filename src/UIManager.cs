/*
 * Holds the in-game panels and guides and exposes itself through Instance from Awake. In Init it
 * calls each panel's Init in turn. Init then subscribes to GameData's state-change event, so the
 * dialog camera is on before the run starts and, during the run, only while paused or ended.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameModelBox modelBox;                           // 游戏页面中修改忍者面板
    public GameOneKeyFullLevelBox oneKeyFullLevelBox;                   //一键升级
    public GameResumeBox resumeBox;                         // 游戏页面中的复活面板
    public GameShopBox gameShopBox;                         // 游戏页面中的商店面板
    public GameShopSureBox gameShopSureBox;
    public GameMoneyBox moneyBox;                           // 游戏页面中的硬币面板
    public ScoreBox scoreBox;                               //游戏页面中的分数面板
    public GameRewardBox gameRewardBox;                     // 游戏页面中的领奖面板
    public GameGiftBox giftBox;                             // 游戏页面中的礼物面板
    public MissionState missionState;
    public ShowMission showMission;                         // 显示任务升级过程
    public NewPlayerGuide newPlayerGuide;                   // 新手引导
    public PauseBox pauseBox;                               // 暂停框
    public UpgradeGuide upgradeGuide;                       //忍者升级引导
    public RebornGuide rebornGuide;                         // 复活引导
    public PlayerUI playerUI;                               // 角色信息显示
    public RebornBox rebornBox;                             // 复活框
    public ProtectShieldBox protectShieldBox;               // 保护罩引导界面
    public GameHelpBox gameHelpBox;                         // 游戏帮助界面
    public QuitGameBox quitGameBox;                         // 离开游戏的框
    public UnLockWuJinBox unLockWuJinBox;
    public RoleRelayBox roleRelayBox;                       //角色传递框
    public GameWaitingBox gameWaitingBox;                   //等待框
    public BlackBGController blackBGController;             // 游戏页面中的黑色背景
    public ParticleManager particleManager;                 // 管理layer6粒子系统的displayLayer

    public GameObject dialogCamera;                         //开始游戏camera显示 的弹出层

    void Awake () {
        Instance = this;		
	}

    /// <summary>
    /// Panels such as UnLockWuJinBox and UpgradeGuide set their static Instance in their own Init.
    /// Code reaching them through Instance must therefore run after this call.
    /// </summary>
    public void Init()
    {
        modelBox.Init();
        oneKeyFullLevelBox.Init();
        resumeBox.Init();
        gameShopBox.Init();
        gameShopSureBox.Init();
        moneyBox.Init();
        scoreBox.Init();
        gameRewardBox.Init();
        giftBox.Init();
        showMission.Init();
        missionState.Init();
        newPlayerGuide.Init();
        pauseBox.Init();
        upgradeGuide.Init();
        rebornGuide.Init();
        protectShieldBox.Init();
        gameHelpBox.Init();
        playerUI.Init();
        rebornBox.Init();
        quitGameBox.Init();
        unLockWuJinBox.Init();
        blackBGController.Init();
        particleManager.Init();
        roleRelayBox.Init();
        gameWaitingBox.Init();

        GetComponent<GameBackClickManage>().Init();
        // Each call to Init adds another subscription to this handler.
        GameData.Instance.GameStateChangeEvent += new GameData.GameStateChangeHandler(GameStateChangeEvent);
    }

    /// <summary>
    /// Before the run starts, the camera is on regardless of the flags. Once running, isPause false
    /// with gameEndState true turns it on, and both false turns it off.
    /// </summary>
    void GameStateChangeEvent(bool isPause, bool gameEndState)
    {
        if (!GameData.Instance.isStartRun) {
            dialogCamera.SetActive(true);
        }
        else {
            dialogCamera.SetActive(isPause || gameEndState);
        }

    }

    /// <summary>
    /// Forwards ambientLight and fogColor reads and writes straight to Unity's global
    /// RenderSettings, holding no state of its own.
    /// </summary>
    class RenderSettingsProxy
    {
        public Color ambientLight
        {
            get { return RenderSettings.ambientLight; }
            set { RenderSettings.ambientLight = value; }
        }

        public Color fogColor
        {
            get { return RenderSettings.fogColor; }
            set { RenderSettings.fogColor = value; }
        }
    }
}
