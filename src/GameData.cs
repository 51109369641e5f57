/*
 * Keeps the state of one game run in a MonoBehaviour singleton: static tuning values, run speeds,
 * action counters, the power and destroy meters, and the pause, end, death and win flags. Most
 * setters store the new value and then raise a matching delegate or event. Many counter setters
 * also pass the new total to MissionCheckManager.Check. Init loads the chosen model, mode and
 * skill levels from PlayerData and the data tables, then resets flags, counters and multipliers.
 * Power drains through the UsePowerPerSecond coroutine, and any path that drops power to zero
 * starts the death skill. Setting IsDead to true leads, after a delay, to the reborn or relay box,
 * while Win and Loss end the run with the score box.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 游戏数据类，游戏里用到的数据存储地址，不是用来储存游戏结束得到的数据，如金币、钻石等
/// </summary> 
public class GameData : MonoSingletonBase<GameData>
{
    public static bool IsEnterGame = false;
    //角色跳跃力最大值
    public static float JumpVolue = 7.5f;
    //红色宝瓶所需数量
    public static float RedBottleCount = 100;
    //收集金色宝瓶满荷载技能持续时间
    public static float FullPowerTime = 10f;
    //无敌状态持续时间
    public static float InvincibleTime = 5f;
    //磁铁道具持续时间
    public static float MagnetUseTime = 10f;
    public static float CrazyRunTime = 10;
    public static float XuZhiYiCount = 50;
    public static float ZhangXiaoJiaoTime = 10;
    public static float LanFeiTime = 5;
    public static float AiMaDistance = 100;
    public static float XiaoBaiTime = 10;
    public static float DuoDuoDistance = 100;
    public static float DuXiaoLaCount = 200;
    //死亡技能距离
    public static float DeadDistance = 100;
    /// <summary>
    /// Every component is float.MaxValue; nextStartPos starts at this value.
    /// </summary>
    public static Vector3 Vector3MaxValue = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
    public bool IsAppearLiBao;
    /// <summary>
    /// 角色方格状态变换事件
    /// </summary>
    public delegate void PlayerRoadStateChangeHandler(PlayerRoadState playRoadState);

    /// <summary>
    /// This is a plain delegate field, not an event, so code holding GameData can invoke or replace
    /// it; the CurPlayerRoadState setter null-checks it before calling.
    /// </summary>
    public PlayerRoadStateChangeHandler PlayerRoadStateChangeEvent;

    private PlayerRoadState curPlayerRoadState = PlayerRoadState.StraightRoad;
    private SecondaryType curSecondaryType = SecondaryType.Null;
    private MainType curMainType = MainType.MixedRoads;
    private float curRoadHeight;
    public bool isSpecialEventLong = false;
    public bool isInSpecialEvent = false;
    public ItemType speicalEventType = ItemType.Null;
    /// <summary>
    /// When this id is 0, the CurSecondaryType and CurMainType getters reload their values from
    /// ItemGroupData on every read, so values set through their setters are replaced.
    /// </summary>
    private int curItemGroupId = 0;
    public Vector3 nextStartPos = Vector3MaxValue;
    public RoadPosition nextRoadPosition = RoadPosition.Null;
    /// <summary>
    /// 当前道路
    /// </summary>
    public RoadBase CurRoad;
    public bool isCameraFlowJump;
    public bool isResetCameraAtOnce;
    /// <summary>
    /// 对话时的特殊事件速度大小
    /// </summary>
    public float specialEventSpeed = 0;

    /// <summary>
    /// 跑动速度
    /// </summary>
    public float runSpeed = 23;
    /// <summary>
    /// SetRunSpeed and Reborn set runSpeed and origRunSpeed back to startRunSpeed, so these 23
    /// defaults only hold until Init runs.
    /// </summary>
    public float origRunSpeed = 23f;
    public float startRunSpeed = 23;
    public float maxRunSpeed = 35;
    public float springSpeed = 23;
    public float flySpeed = 40;
    //角色磁铁道具有效期内到到磁场范围内全部可收集东西的磁铁道具效果倍率
    public float MagnetPercent = 1;
    //角色无敌状态持续时间倍率
    public float InvinciblePercent = 1;
    //角色满荷状态持续时间倍率
    public float FullPowerPercent = 1;
    //角色获得的分数倍率
    public float ScorePercent = 1;
    //角色死亡后复活时间倍率
    public float RebornTime = 00;
    //角色获得金币数量倍率
    public float CoinPercent = 1;
    /// <summary>
    /// Init sets this to 1 plus PlayerData's permanent coin multiple, through the CoinMultiple
    /// property so listeners see it.
    /// </summary>
    private float coinMultiple = 1;         //收集金币时获得倍率
    /// <summary>
    /// The first two counters have plain properties; the other int counters below report each new
    /// total to MissionCheckManager from their setters.
    /// </summary>
    int flyoverthewallsCounts;              //飞跃障碍物次数
    int usePropsCounts;                 //使用道具次数
    int colliderCountCount;             //碰撞障碍物次数
    int rollBlackboardCount;            //滚动黑板次数
    int collectXinCount;                //收集玺玺次数
    int dodgeSandbagCount;              //躲避沙袋次数
    int dodgeClownCount;                //躲避小丑怪
    int collectPowerBottleCount;        //收集能量瓶次数
    int pusuChomperCount;                   //扑倒食人鱼次数
    int dodgeQuanTouCount;              //躲避拳头次数
    int kickZhiXiangCount;              //踢纸箱次数
    int collectionJiangBeiCount;        //收集将贝次数
    int collectionQianGuanCount;        //收集谦官次数
    int collectionBaoBaoCount;          //收集抱抱次数
    /// <summary>
    /// Unlike the other counters this one is a float, and its float value goes to the mission
    /// check.
    /// </summary>
    float caiXingCount = 0;             //收集星星次数
    float collectCoin;                  //收集金币数量
    int destroyCount;                   //击毁数量
    float scoreCount;                   //积分
    /// <summary>
    /// Loaded from PlayerData in Init.
    /// </summary>
    public float WuJinHighestScore;

    /// <summary>
    /// Init resets this to 20 on every run.
    /// </summary>
    public int PlayerTiredPower = 20;              //玩家正常情况下掉速度的参数

    /// <summary>
    /// The fruit and kick counters are public fields with no events; Init sets them back to 0.
    /// </summary>
    public float pearConut = 0;         //收集梨子个数
    public float appleConut = 0;        //收集苹果个数
    public float ginsengConut = 0;      //收集人参个数
    public float grapeConut = 0;        //收集葡萄个数
    public float bananaConut = 0;       //收集香蕉个数
    public float kickCount = 0;         //踢狗个数
    //游戏当前玩家跑动的距离
    float runDistance = 0;          //玩家跑动的距离
    /// <summary>
    /// SetPlayerDestroy stores any value, while AddPlayerDestroy clamps the result to
    /// maxPlayerDestroy.
    /// </summary>
    float playerDestroy = 0;        //玩家当前破坏值         
    /// <summary>
    /// Filled by InitData from the own-skill use time of the selected model, so it is 0 until
    /// InitData runs.
    /// </summary>
    float maxPlayerDestroy = 0;     //玩家能维持自身满破坏值的最大时间
    public bool IsPlayerTired = false;           //玩家是否疲劳
    /// <summary>
    /// Can drop below zero through the reduce methods; only AddPlayerPower clamps, and only at the
    /// top.
    /// </summary>
    float playerPower = 0;          //玩家当前已吃吃掉的能量数量
    /// <summary>
    /// Taken from ModelData.GetPower in InitData; before that it is 0, so AddPlayerPower would
    /// clamp any power to 0.
    /// </summary>
    float maxPlayerPower = 0;       //玩家的角色生命值
    /// <summary>
    /// Writing this field directly, as Init and Reborn do, skips the sound, vibration and delayed
    /// end popup in the IsDead setter.
    /// </summary>
    bool isDead = false;                //角色是否死亡
    /// <summary>
    /// Grows in LateUpdate only while the run has started and is not paused, dead or won.
    /// </summary>
    float playUseTime = 0;              //当前场次游戏使用时间
    /// <summary>
    /// Writing the isPause and isGameEnd fields directly does not raise GameStateChangeEvent; the
    /// IsPause and IsGameEnd properties do.
    /// </summary>
    bool isPause = false;               //是否暂停中
    bool isGameEnd = false;             //是否游戏已经结束
    public bool isInvincible = false;          //是否处于无敌状态
    public bool isFullPower = false;           //是否满荷载状态
    public bool isProtectShield = false;       //是否有护盾保护
    public bool isSkillRun = false;            //是否是技能跑动状态
    public bool isSpaceGame = false;           //是否是天空区域游戏场景
    /// <summary>
    /// While true, ReducePlayerPower ignores hits and the drain coroutine waits without ticking.
    /// </summary>
    public bool isWin = false;                 //是否赢得游戏
    /// <summary>
    /// LateUpdate counts play time only while this is true; Init and Reborn reset it to false.
    /// </summary>
    public bool isStartRun = false;            //是否开始跑动
    /// <summary>
    /// 角色状态变换事件
    /// </summary>
    /// <param name="playerState"></param>
    public delegate void PlayerStateChangeHandler(PlayerState playerState);
    /// <summary>
    /// Both state delegates are plain fields, raised by the CurPlayerState and CurPlayerFlyState
    /// setters only when the value really changes.
    /// </summary>
    public PlayerStateChangeHandler PlayerStateChangeEvent;
    public delegate void PlayerFlyStateChangeHandler(PlayerFlyState playerState);
    public PlayerFlyStateChangeHandler PlayerFlyStateChangeEvent;
    /// <summary>
    /// 游戏暂停事件
    /// </summary>
    /// <param name="pauseState"></param>
    /// <param name="gameEndState"></param>
    public delegate void GameStateChangeHandler(bool pauseState, bool gameEndState);

    /// <summary>
    /// All three states start at Null; Init sets CurPlayerState back to Null.
    /// </summary>
    private PlayerState curPlayerState = PlayerState.Null;
    private PlayerFlyState curPlayerFlyState = PlayerFlyState.Null;
    private PlayerActionState curPlayerActionState = PlayerActionState.Null;
    /// <summary>
    /// 当前游戏模式
    /// </summary>
    public bool IsWuJingMode = false;

    //当前游戏模式的车次主要任务类型
    private MissionCheckManager.CheckType curMissionType;

    /// <summary>
    /// Set in Init from PlayerData, and used for the skill level lookups and as the argument to the
    /// death sound.
    /// </summary>
    public int selectedModelId = 0; //当前选择的角色id

    /// <summary>
    /// 玩家的数据改变时，事件执行
    /// </summary>
    /// <param name="dataNum"></param>
    public delegate void PlayerDataChangeHandler(float dataNum);

    /// <summary>
    /// These events can only be raised from inside GameData; each setter or method checks for null
    /// subscribers before raising one.
    /// </summary>
    public event PlayerDataChangeHandler CoinMultipleEvent;                         //金币倍率改变事件
    public event PlayerDataChangeHandler CollectCoinEvent;                          //当收集金币变化时发生（call back）
    public event PlayerDataChangeHandler DestroyCountEvent;                         //当击毁数量改变时发生（callback ）
    public event PlayerDataChangeHandler ScoreCountEvent;                           //当积分改变时发生（callback ）
    public event PlayerDataChangeHandler RunDistanceEvent;                          //当跑动距离改变时发生（callback ）
    public event PlayerDataChangeHandler PlayerDestroyEvent;                        //当玩家破坏值改变时发生（callback ）
    public event PlayerDataChangeHandler PlayerPowerEvent;                          //当玩家能量值改变时发生（callback ）
    public event GameStateChangeHandler GameStateChangeEvent;                       //游戏状态改变时发生（callback ）

    #region 各种数据属性的封装

    /// <summary>
    /// 当前游戏模式的主要任务
    /// </summary>
    public MissionCheckManager.CheckType CurMissionType
    {
        get { return curMissionType; }
        set { curMissionType = value; }
    }

    /// <summary>
    /// 当前角色方格状态
    /// </summary>
    public PlayerRoadState CurPlayerRoadState
    {
        get { return curPlayerRoadState; }
        set
        {
            // No equality check here, so every assignment raises the event, even when the value is
            // unchanged.
            curPlayerRoadState = value;
            if (PlayerRoadStateChangeEvent != null)
            {
                PlayerRoadStateChangeEvent(curPlayerRoadState);
            }
        }
    }
    /// <summary>
    /// 当前道路副类型
    /// </summary>
    public SecondaryType CurSecondaryType
    {
        get
        {
            // With a group id of 0 the type is fetched for group 0 on every read; with any other
            // id the stored value from the setter is returned.
            if (curItemGroupId == 0)
            {
                curSecondaryType = ItemGroupData.Instance.GetSecondaryType(curItemGroupId);
            }
            return curSecondaryType;
        }
        set
        {
            curSecondaryType = value;
        }
    }
    /// <summary>
    /// 当前道路主类型
    /// </summary>
    public MainType CurMainType
    {
        get
        {
            if (curItemGroupId == 0)
            {
                // Same rule as CurSecondaryType: only group id 0 triggers a lookup in
                // ItemGroupData.
                curMainType = ItemGroupData.Instance.GetMainType(curItemGroupId);
            }
            return curMainType;
        }
        set
        {
            curMainType = value;
        }
    }
    /// <summary>
    /// 当前道路高度（为了给道路上的障碍物设置为地面高度）
    /// </summary>
    public float CurRoadHeight
    {
        get { return curRoadHeight; }
        set
        {
            curRoadHeight = value;
        }
    }
    /// <summary>
    /// 当前道路组ID
    /// </summary>
    public int CurItemGroupId
    {
        // Setting a non-zero id stops the two type getters above from reading ItemGroupData.
        get { return curItemGroupId; }
        set { curItemGroupId = value; }
    }
    /// <summary>
    /// 飞跃障碍物次数
    /// </summary>
    public int FlyoverthewallsCounts
    {
        // These two counters only store values; no mission check is run for them.
        get { return flyoverthewallsCounts; }
        set { flyoverthewallsCounts = value; }
    }
    /// <summary>
    /// 使用道具次数
    /// </summary>
    public int UsePropsCounts
    {
        get { return usePropsCounts; }
        set { usePropsCounts = value; }
    }
    /// <summary>
    /// 碰撞障碍物次数
    /// </summary>
    public int ColliderCountCount
    {
        get { return colliderCountCount; }
        set
        {
            colliderCountCount = value;
            // The check receives the new running total, not the increment, so ReducePlayerPower's
            // ColliderCountCount++ reports 1, 2, 3 and so on.
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.ColliderCount, colliderCountCount);
        }
    }
    /// <summary>
    /// 滚动黑板次数
    /// </summary>
    public int RollBlackboardCount
    {
        get { return rollBlackboardCount; }
        set
        {
            rollBlackboardCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.RollBlackboard, rollBlackboardCount);
        }
    }
    /// <summary>
    /// 收集玺玺次数
    /// </summary>
    public int CollectXinCount
    {
        get { return collectXinCount; }
        set
        {
            collectXinCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.CollectXin, collectXinCount);
        }
    }
    /// <summary>
    /// 躲避沙袋次数
    /// </summary>
    public int DodgeSandbagCount
    {
        get { return dodgeSandbagCount; }
        set
        {
            dodgeSandbagCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.DodgeSandbag, dodgeSandbagCount);
        }
    }
    /// <summary>
    /// 躲避小丑怪
    /// </summary>
    public int DodgeClownCount
    {
        get { return dodgeClownCount; }
        set
        {
            dodgeClownCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.DodgeClown, dodgeClownCount);
        }
    }
    /// <summary>
    /// 收集能量瓶次数
    /// </summary>
    public int CollectPowerBottleCount
    {
        get { return collectPowerBottleCount; }
        set
        {
            collectPowerBottleCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.CollectPowerBottle, collectPowerBottleCount);
        }
    }
    /// <summary>
    /// 扑倒食人鱼次数
    /// </summary>
    public int PusuChomperCount
    {
        get { return pusuChomperCount; }
        set
        {
            pusuChomperCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.PusuChomper, pusuChomperCount);
        }
    }
    /// <summary>
    /// 躲避拳头次数
    /// </summary>
    public int DodgeQuanTouCount
    {
        get { return dodgeQuanTouCount; }
        set
        {
            dodgeQuanTouCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.DodgeQuanTou, dodgeQuanTouCount);
        }
    }
    /// <summary>
    /// 踢纸箱次数
    /// </summary>
    public int KickZhiXiangCount
    {
        get { return kickZhiXiangCount; }
        set
        {
            kickZhiXiangCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.KickZhiXiang, kickZhiXiangCount);
        }
    }
    /// <summary>
    /// 收集将贝次数
    /// </summary>
    public int CollectionJiangBeiCount
    {
        get { return collectionJiangBeiCount; }
        set
        {
            collectionJiangBeiCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.CollectJiangBei, collectionJiangBeiCount);
        }
    }
    /// <summary>
    /// 收集谦官次数
    /// </summary>
    public int CollectionQianGuanCount
    {
        get { return collectionQianGuanCount; }
        set
        {
            collectionQianGuanCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.CollectQianGuan, collectionQianGuanCount);
        }
    }
    /// <summary>
    /// 收集抱抱次数
    /// </summary>
    public int CollectionBaoBaoCount
    {
        get { return collectionBaoBaoCount; }
        set
        {
            collectionBaoBaoCount = value;
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.CollectBaoBao, collectionBaoBaoCount);
        }
    }
    /// <summary>
    /// 收集星星次数
    /// </summary>
    public float CaiXingCount
    {
        get { return caiXingCount; }
        set
        {
            caiXingCount = value;
            // The same store-then-check pattern as the int counters, with a float total.
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.CollectCaiXing, caiXingCount);
        }
    }
    /// <summary>
    /// 收集金币时获得的倍率
    /// </summary>
    public float CoinMultiple
    {
        get { return coinMultiple; }
        set
        {
            // Init assigns this property twice, first 1 and then 1 plus the permanent multiple, so
            // listeners get two events per Init.
            coinMultiple = value;
            if (CoinMultipleEvent != null)
            {
                CoinMultipleEvent(coinMultiple);
            }
        }
    }

    /// <summary>
    /// 当前收集金币的数量
    /// </summary>
    public float CollectCoin
    {
        get { return collectCoin; }
        set
        {
            // Listeners are notified first, then the new coin total is passed to the CollectCoin
            // mission check.
            collectCoin = value;
            if (CollectCoinEvent != null)
            {
                CollectCoinEvent(collectCoin);
            }
            SingletonBase<MissionCheckManager>.Instance.Check(MissionCheckManager.CheckType.CollectCoin, collectCoin);
        }
    }

    /// <summary>
    /// 当前击毁属性，在收集鸡腿子，粑粑臭臭、皇冠的时候，增加
    /// </summary>
    public int DestroyCount
    {
        get { return destroyCount; }
        set
        {
            // Unlike most counters, the destroy count raises only its event and runs no mission
            // check.
            destroyCount = value;
            if (DestroyCountEvent != null)
            {
                DestroyCountEvent(destroyCount);
            }
        }
    }

    /// <summary>
    /// 增加当前击毁属性，扑倒 蛋糕怪、小清怪、齐天大圣获得
    /// </summary>
    /// <param name="destroy"></param>
    public void AddDestroyCount(int destroy)
    {
        // Adds to the field directly with no upper limit, then raises the same event as the setter
        // with the new total.
        destroyCount += destroy;
        if (DestroyCountEvent != null)
        {
            DestroyCountEvent(destroyCount);
        }
    }

    /// <summary>
    /// 当前游戏的积分属性
    /// </summary>
    public float ScoreCount
    {
        get { return scoreCount; }
        set
        {
            // Listeners get the whole new score; any score multiplier is applied by the caller.
            scoreCount = value;
            if (ScoreCountEvent != null)
            {
                ScoreCountEvent(scoreCount);
            }
        }
    }
    /// <summary>
    /// 玩家运行的距离
    /// </summary>
    public float RunDistance
    {
        get { return runDistance; }
        set
        {
            // Raises RunDistanceEvent on every assignment, so a caller that updates distance every
            // frame also fires the event every frame.
            runDistance = value;

            //! 距离变化
            if (RunDistanceEvent != null)
            {
                RunDistanceEvent(runDistance);
            }
        }
    }

    /// <summary>
    /// 玩家角色的当前破坏值
    /// </summary>
    public float PlayerDestroy
    {
        // Read-only; SetPlayerDestroy and AddPlayerDestroy are the only writers, and both raise
        // PlayerDestroyEvent.
        get { return playerDestroy; }
    }

    /// <summary>
    /// 得到玩家破坏值能坚持的最大时间
    /// </summary>
    /// <returns></returns>
    public float GetMaxPlayerDestroy()
    {
        return maxPlayerDestroy;
    }

    /// <summary>
    /// 设置当前玩家的破坏值
    /// </summary>
    /// <param name="destroy"></param>
    public void SetPlayerDestroy(float destroy)
    {
        // No clamping; Init uses this to start the meter full when PlayerData reports the
        // full-skill state, and Reborn uses it to empty the meter.
        playerDestroy = destroy;
        if (PlayerDestroyEvent != null)
        {
            PlayerDestroyEvent(playerDestroy);
        }
    }

    /// <summary>
    /// 增加当前玩家的破坏值
    /// </summary>
    /// <param name="destroy"></param>
    public void AddPlayerDestroy(float destroy)
    {
        playerDestroy += destroy;
        // Example: with a max of 8 and a current value of 6, adding 5 gives 11, which is cut back
        // to 8 before the event fires.
        if (playerDestroy > maxPlayerDestroy)
        {
            playerDestroy = maxPlayerDestroy;
        }
        if (PlayerDestroyEvent != null)
        {
            PlayerDestroyEvent(playerDestroy);
        }
    }

    /// <summary>
    /// 当前角色的能量值
    /// </summary>
    public float PlayerPower
    {
        get { return playerPower; }
    }
    /// <summary>
    /// 设置角色能量值
    /// </summary>
    /// <param name="power"></param>
    public void SetPlayerPower(float power)
    {
        // No clamping; Init and Reborn use it to fill power to maxPlayerPower.
        playerPower = power;
        if (PlayerPowerEvent != null)
        {
            PlayerPowerEvent(playerPower);
        }
    }
    /// <summary>
    /// 增加角色能量
    /// </summary>
    /// <param name="power"></param>
    public void AddPlayerPower(float power)
    {
        playerPower += power;
        // Example: with a max of 100 and a current value of 95, adding 20 gives 115, which is
        // stored as 100.
        if (playerPower > maxPlayerPower)
        {
            playerPower = maxPlayerPower;
        }
        if (PlayerPowerEvent != null)
        {
            PlayerPowerEvent(playerPower);
        }
    }
    /// <summary>
    /// 角色每秒降低的能量值
    /// </summary>
    /// <param name="power"></param>
    public void ReducePlayerPowerPerSecond(float power)
    {
        // Called by the drain coroutine; this tired-death path does not check isWin, since the
        // coroutine already waits while isWin is true.
        playerPower -= power;
        if (playerPower <= 0)
        {
            // Stops further drain ticks, then runs the tired death, death particle, sound and
            // death skill in that order. The power event below still fires with the value of zero
            // or less.
            StopCoroutine("UsePowerPerSecond");
            // Turns off the Android back key while the death sequence runs.
            GameBackClickManage.Instance.AndroidBackKeyEnable = false;
            PlayerController.Instance.playerParticleManager.StopPlayerAllParticle();
            PlayerController.Instance.TireDead();
            PlayerController.Instance.playerParticleManager.ShowPlayerParticle(PlayerParticleType.DeadSkill);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.NomalDie, 101);
            PlayerController.Instance.StartPlayerDeadSkill(DeadDistance);

        }
        if (PlayerPowerEvent != null)
        {
            PlayerPowerEvent(playerPower);
        }
    }
    /// <summary>
    /// 角色碰撞扣除能量值
    /// </summary>
    /// <param name="power"></param>
    public void ReducePlayerPower(float power)
    {
        // Once the game is won, hits cost nothing and add no collision count.
        if (isWin)
        {
            return;
        }
        playerPower -= power;
        CameraFollow.Instance.ActiveShake();
        // Goes through the property, so each hit also reports the new collision total to
        // MissionCheckManager.
        ColliderCountCount++;
        if (playerPower <= 0)
        {
            StopCoroutine("UsePowerPerSecond");
            GameBackClickManage.Instance.AndroidBackKeyEnable = false;
            PlayerController.Instance.playerParticleManager.StopPlayerAllParticle();
            PlayerController.Instance.NormalDead();
            PlayerController.Instance.playerParticleManager.ShowPlayerParticle(PlayerParticleType.DeadSkill);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.NomalDie, 101);
            PlayerController.Instance.StartPlayerDeadSkill(DeadDistance);
        }
        else
        {
            // Non-lethal hits show the lost amount rounded to an int, for example 12.6 shows as
            // 13, and play the PlayXunYunParticle effect.
            TipPoolManager.Instance.ShowTextTip(TipType.ReducePower, Mathf.RoundToInt(power));
            PlayerController.Instance.PlayXunYunParticle();
        }
        if (PlayerPowerEvent != null)
        {
            PlayerPowerEvent(playerPower);
        }
    }
    /// <summary>
    /// 每秒扣除能量值
    /// </summary>
    /// <returns></returns>
    IEnumerator UsePowerPerSecond()
    {
        // The power check runs only after each tick. Example: starting at 100 with 2 taken per
        // tick, the loop ends after 50 ticks, about 50 seconds of play that is not paused, dead,
        // won or in full power.
        while (GameData.Instance.PlayerPower > 0)
        {
            // Waits frame by frame while paused, won or dead. A pause that starts during the
            // one-second wait below does not cancel that tick.
            while (GameData.Instance.IsPause || GameData.Instance.isWin || GameData.Instance.isDead)
            {
                yield return 0;
            }
            // Full-power state freezes the drain until it ends.
            while (GameData.Instance.isFullPower)
            {
                yield return 0;
            }
            yield return new WaitForSeconds(1);
            // Each tick removes 2 power and may trigger the tired-death path.
            ReducePlayerPowerPerSecond(2);
        }
    }
    /// <summary>
    /// 暂停能量值消耗
    /// </summary>
    public void StopUsePower()
    {
        // Stopping by name only stops a coroutine started by name, which is how StartUsePower
        // starts it.
        StopCoroutine("UsePowerPerSecond");
    }
    /// <summary>
    /// 开始能量值消耗
    /// </summary>
    public void StartUsePower()
    {
        // Stopping first keeps at most one drain loop running; two loops would take 4 power per
        // second.
        StopCoroutine("UsePowerPerSecond");
        StartCoroutine("UsePowerPerSecond");
    }
    /// <summary>
    /// 角色是否死亡
    /// </summary>
    public bool IsDead
    {
        get { return isDead; }
        set
        {
            isDead = value;
            // Only a change to true has side effects. Invoke runs WaitToEnd after 2 seconds of
            // scaled game time.
            if (isDead)
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CharacterDie, selectedModelId);
                Handheld.Vibrate();
                GameEventLayerController.Instance.SetEventLayer(GameEventLayer.Dialog);
                Invoke("WaitToEnd", 2);
            }
        }
    }
    /// <summary>
    /// 死亡后延迟弹出
    /// </summary>
    void WaitToEnd()
    {
        // Pauses through the property, so GameStateChangeEvent fires and the drain coroutine
        // waits.
        IsPause = true;
        // The relay box appears only when the reborn guide has not been shown, RebornTime is 0 and
        // the relay skill is available. The relay state is then cleared, so the next death falls
        // through to RebornBox.
        if (!SingletonBase<PlayerData>.Instance.GetShowRebornGuide() && GameData.Instance.RebornTime == 0 && SingletonBase<PlayerData>.Instance.GetRoleRelaySkillState())
        {
            SingletonBase<PlayerData>.Instance.SetRoleRelaySkillState(false);
            RoleRelayBox.Instance.Show();
        }
        else
        {
            RebornBox.Instance.Show();
        }
    }
    /// <summary>
    /// 玩家复活
    /// </summary>
    public void Reborn()
    {
        // IsDead = false goes through the setter, which does nothing more for false. Power is
        // refilled, the destroy meter is emptied, and the drain restarts, because every death path
        // stops it.
        IsPause = false;
        IsDead = false;
        SetPlayerPower(maxPlayerPower);
        SetPlayerDestroy(0);
        StartUsePower();
        isDead = false;
        isPause = false;
        isWin = false;
        isStartRun = false;
        // After a revive the speed goes back to the level's start speed, not to the speed the
        // player had reached.
        runSpeed = startRunSpeed;
        origRunSpeed = startRunSpeed;
        GameData.Instance.isCameraFlowJump = false;
        PlayerController.Instance.Reborn();
    }
    /// <summary>
    /// Init resets this to false for each run.
    /// </summary>
    public bool isRoleRelay = false;           //是否使用了角色接力技能
    /// <summary>
    /// 游戏玩的时间
    /// </summary>
    public float PlayUseTime
    {
        get { return playUseTime; }
        set
        {
            playUseTime = value;
        }
    }
    /// <summary>
    /// 游戏是否暂停
    /// </summary>
    public bool IsPause
    {
        get { return isPause; }
        set
        {
            // Sends the current end state along with the pause state, so listeners always get both
            // flags together.
            isPause = value;
            if (GameStateChangeEvent != null)
            {
                //锁定屏幕状态
                GameStateChangeEvent(isPause, IsGameEnd);
            }
        }
    }
    /// <summary>
    /// 游戏是否结束
    /// </summary>
    public bool IsGameEnd
    {
        get { return isGameEnd; }
        set
        {
            isGameEnd = value;
            if (GameStateChangeEvent != null)
            {
                GameStateChangeEvent(isPause, isGameEnd);
            }
        }
    }

    /// <summary>
    /// 当前玩家角色的状态
    /// </summary>
    public PlayerState CurPlayerState
    {
        get { return curPlayerState; }
        set
        {
            // Assigning the current state is ignored, so listeners get the event only on a real
            // change.
            if (curPlayerState == value)
            {
                return;
            }
            curPlayerState = value;
            if (PlayerStateChangeEvent != null)
            {
                PlayerStateChangeEvent(curPlayerState);
            }
        }
    }

    /// <summary>
    /// 当前玩家角色的飞行状态
    /// </summary>
    public PlayerFlyState CurPlayerFlyState
    {
        get { return curPlayerFlyState; }
        set
        {
            if (curPlayerFlyState == value)
            {
                return;
            }
            curPlayerFlyState = value;
            if (PlayerFlyStateChangeEvent != null)
            {
                PlayerFlyStateChangeEvent(curPlayerFlyState);
            }
        }
    }

    public PlayerActionState CurPlayerActionState
    {
        get { return curPlayerActionState; }
        set
        {
            // No event is raised for action state changes.
            curPlayerActionState = value;
        }
    }
    #endregion
    /// <summary>
    /// 用模型ID初始化玩家角色
    /// </summary>
    /// <param name="modelId"></param>
    public void InitData(int modelId)
    {
        // The skill id is the skill name followed by the level, for example a name followed by 3
        // for level 3, and it keys PlayerSkillData.
        string skillName = SingletonBase<PlayerData>.Instance.GetPlayerSkillNameByModelId(modelId);
        int skillLevel = SingletonBase<PlayerData>.Instance.GetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill);
        string skillId = skillName + skillLevel;

        // Sets both meter limits for this model; the clamp in AddPlayerPower and AddPlayerDestroy
        // depends on them.
        maxPlayerPower = ModelData.Instance.GetPower(modelId);
        maxPlayerDestroy = PlayerSkillData.Instance.GetUseTime(skillId);
    }
    /// <summary>
    /// 游戏开始时或者玩家复活时，初始化游戏数据
    /// </summary>
    public override void Init()
    {
        // selectedModelId and IsWuJingMode must be loaded first, since InitData, SetRunSpeed and
        // the skill lookups below read them.
        selectedModelId = SingletonBase<PlayerData>.Instance.GetSelectedModel();
        IsWuJingMode = SingletonBase<PlayerData>.Instance.IsWuJinGameMode();
        WuJinHighestScore = SingletonBase<PlayerData>.Instance.GetWuJinHighestScroe();
        InitData(selectedModelId);
        SetPlayerPower(maxPlayerPower);
        // The destroy meter starts full only when PlayerData reports the full-skill state;
        // otherwise it starts at 0.
        if (SingletonBase<PlayerData>.Instance.GetFullSkillSkillState()) { SetPlayerDestroy(maxPlayerDestroy); }
        else { SetPlayerDestroy(0); }
        CoinMultiple = 1;
        // Example: a permanent multiple of 1 makes the coin multiple 2.
        CoinMultiple += SingletonBase<PlayerData>.Instance.GetForeverMultipleCoin();
        SetRunSpeed();
        IsPlayerTired = false;
        PlayerTiredPower = 20;
        isRoleRelay = false;
        // These flags are written as fields, so no death sound or pause event fires during reset.
        // IsGameEnd below uses the property and raises GameStateChangeEvent with pause already
        // false.
        isDead = false;
        isPause = false;
        isInvincible = false;
        isFullPower = false;
        isProtectShield = false;
        isSkillRun = false;
        isSpaceGame = false;
        isWin = false;
        IsGameEnd = false;
        isStartRun = false;
        // If the state is already Null, the equality guard in the setter sends no event.
        CurPlayerState = PlayerState.Null;
        pearConut = 0;
        appleConut = 0;
        ginsengConut = 0;
        grapeConut = 0;
        bananaConut = 0;
        kickCount = 0;
        MagnetPercent = 1;
        InvinciblePercent = 1;
        FullPowerPercent = 1;
        ScorePercent = 1;
        RebornTime = 0;
        CoinPercent = 1;
        // Each duration is read from PlayerSkillData with the skill type name plus its level for
        // the selected model. RedBottleCount is also read through GetUseTime.
        MagnetUseTime = PlayerSkillData.Instance.GetUseTime(PlayerData.SkillItemType.Magnet
             .ToString() + SingletonBase<PlayerData>.Instance.GetPlayerSkillLevel(selectedModelId, PlayerData.SkillItemType.Magnet));
        InvincibleTime = PlayerSkillData.Instance.GetUseTime(PlayerData.SkillItemType.Invincible
            .ToString() + SingletonBase<PlayerData>.Instance.GetPlayerSkillLevel(selectedModelId, PlayerData.SkillItemType.Invincible));
        FullPowerTime = PlayerSkillData.Instance.GetUseTime(PlayerData.SkillItemType.GoldenBottle
            .ToString() + SingletonBase<PlayerData>.Instance.GetPlayerSkillLevel(selectedModelId, PlayerData.SkillItemType.GoldenBottle));
        RedBottleCount = PlayerSkillData.Instance.GetUseTime(PlayerData.SkillItemType.RedBottle
            .ToString() + SingletonBase<PlayerData>.Instance.GetPlayerSkillLevel(selectedModelId, PlayerData.SkillItemType.RedBottle));
        PlayUseTime = 0;
        IsAppearLiBao = false;
        // The percents were reset to 1 above, so a skill bonus is added once per Init. The
        // durations were just reloaded from the table, so repeated Inits do not compound the
        // multiplication.
        SetSkillAddPercent();
        // Example: a magnet time of 10 with a magnet bonus of 0.2 becomes 10 × 1.2 = 12 seconds.
        MagnetUseTime *= MagnetPercent;
        InvincibleTime *= InvinciblePercent;
        FullPowerTime *= FullPowerPercent;
    }
    /// <summary>
    /// 设置角色初始速度
    /// </summary>
    private void SetRunSpeed()
    {
        // Sets startRunSpeed, origRunSpeed and runSpeed to one value, so each run starts at its
        // base speed.
        if (IsWuJingMode)
        {
            startRunSpeed = 23;
        }
        else
        {
            startRunSpeed = LevelData.Instance.GetLevelStartRunSpeed(SingletonBase<PlayerData>.Instance.GetSelectedLevel());
        }
        origRunSpeed = startRunSpeed;
        runSpeed = startRunSpeed;
    }
    private void SetSkillAddPercent()
    {
        string skillName = ModelData.Instance.GetSkillName(selectedModelId);
        // At most one of these five multipliers gets the model's skill percent; an unmatched name
        // leaves all five as Init reset them.
        switch (skillName)
        {
            case "MagnetAddPercent":
                MagnetPercent += ModelData.Instance.GetSkillPercent(selectedModelId);
                break;
            case "InvincibleAddPercent":
                InvinciblePercent += ModelData.Instance.GetSkillPercent(selectedModelId);
                break;
            case "FullPowerAddPercent":
                FullPowerPercent += ModelData.Instance.GetSkillPercent(selectedModelId);
                break;
            case "ScoreAddPercent":
                ScorePercent += ModelData.Instance.GetSkillPercent(selectedModelId);
                break;
            case "RebornTime":
                // Any nonzero value here keeps WaitToEnd from offering the relay box.
                RebornTime += ModelData.Instance.GetSkillPercent(selectedModelId);
                break;
        }
        // The coin bonus is added for every model, whatever the skill name.
        CoinPercent += ModelData.Instance.GetCoinAddPercent(selectedModelId);
    }
    void LateUpdate()
    {
        // Uses frame delta time, so play time is measured in scaled game time.
        if (isStartRun && !isPause && !isDead && !isWin)
        {
            PlayUseTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// 角色赢得游戏
    /// </summary>
    public void Win()
    {
        // isWin is set before the IsGameEnd event fires, so listeners already see the win. The
        // score box appears 3.5 seconds later through WaitToWin.
        isWin = true;
        IsGameEnd = true;
        StartCoroutine("WaitToWin");
    }
    IEnumerator WaitToWin()
    {
        yield return new WaitForSeconds(3.5f);
        ScoreBox.Instance.Show();
    }
    /// <summary>
    /// 角色游戏失败
    /// </summary>
    public void Loss()
    {
        // Unlike Win, the score box is shown at once, and isWin is cleared after the end event has
        // fired.
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Loss, 101);
        IsGameEnd = true;
        isWin = false;
        ScoreBox.Instance.Show();
    }
    /// <summary>
    /// 更新角色模型
    /// </summary>
    /// <param name="modelId"></param>
    void UpdateModel(int modelId)
    {
        // A model change while dead is ignored; otherwise power is set to the new model's power,
        // while maxPlayerPower stays as InitData set it.
        if (IsDead)
        {
            return;
        }
        SetPlayerPower(ModelData.Instance.GetPower(modelId));
    }
    void OnEnable()
    {
        // The subscription follows the component's enabled state and is removed again in
        // OnDisable.
        SingletonBase<PlayerData>.Instance.UpdateModelChangeEvent += UpdateModel;
    }
    void OnDisable()
    {
        SingletonBase<PlayerData>.Instance.UpdateModelChangeEvent -= UpdateModel;
    }
}
