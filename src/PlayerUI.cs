/*
 * Drives the in-run HUD: it slides the skill, mission and pause panels in and out, and turns
 * clicks on the item buttons into item use. Init must run first because it sets the static
 * Instance that InitData and the count handlers read. Each consumable click uses one owned item if
 * the player has one. Otherwise it pays the item's price in coins or jewels, or opens a gift box
 * whose callback pays and applies the item later. PlayerData count-change events, subscribed while
 * the object is enabled, keep the button counters current and can raise the protect shield
 * automatically.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
public class PlayerUI : MonoBehaviour
{
    public static PlayerUI Instance;
    public GameObject RightSkillPanel;
    public GameObject BottomSkillPanel;
    public GameObject LeftPanel;
    public GameObject MissionState;
    public GameObject PauseBtn;
    public ShowSkillTip ShowSkillTipData;
    public ParticleSystem ProtectShieldParticle;
    public ParticleSystem OwnSkillParticle;

    public UIProgress MagnetTimeProgress;
    public UIProgress FullPowerTimeProgress;

    public UIItemData MagnetItemData;
    public UIItemData MultipleCoinItemData;
    public UIItemData ProtectShieldItemData;
    public UIItemData FullPowerItemData;
    public UIItemData InvincibleItemData;
    public UIItemData OwnSkillItemData;

    /// <summary>
    /// Working copies of item counts, reread from PlayerData at the start of each click before they
    /// are decremented and written back.
    /// </summary>
    int magnetNum;
    int multipleCoinNum;
    int protectShieldNum;
    int fullPowerNum;
    int InvincibleNum;
    /// <summary>
    /// Model whose own-skill icon is shown; InitData sets it, and UseOwnSkillOnClick passes it to
    /// StartPlayerSkill.
    /// </summary>
    int modelId;
    PlayerData.ItemType click_type;

    /// <summary>
    /// Sets Instance before anything else, because InitData below reads the icon widgets through
    /// Instance rather than this. It then parks the panels off screen and binds each item widget to
    /// its item type.
    /// </summary>
    public void Init()
    {
        Instance = this;
        ShowSkillTipData.Init();
        HidePlayerUI(0);
        MagnetItemData.Init(PlayerData.ItemType.Magnet);
        MultipleCoinItemData.Init(PlayerData.ItemType.MultipleCoin);
        ProtectShieldItemData.Init(PlayerData.ItemType.ProtectShield);
        FullPowerItemData.Init(PlayerData.ItemType.FullPower);
        InvincibleItemData.Init(PlayerData.ItemType.Invincible);
        // InitData is called here for the currently selected model.
        InitData(PlayerData.Instance.GetSelectedModel());
    }
    /// <summary>
    /// Builds the icon lookup key by appending the own-skill level to the model's skill name, so
    /// level 3 of a skill adds "3" to its name. The same icon is set on both the plain and the
    /// clipped sprite.
    /// </summary>
    public void InitData(int modelId)
    {
        this.modelId = modelId;
        string skillName = PlayerData.Instance.GetPlayerSkillNameByModelId(modelId);
        int level = PlayerData.Instance.GetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill);
        string key = skillName + level;
        string iconName = PlayerSkillData.Instance.GetIconName(key);
        Instance.OwnSkillItemData.IconSprite.SetSprite(iconName);
        Instance.OwnSkillItemData.ClippedSprite.SetSprite(iconName);
    }

    /// <summary>
    /// Tweens the right panel, mission state and pause button to their off-screen rest positions
    /// over showTime seconds. ShowPlayerUI later starts from these same positions.
    /// </summary>
    public void HidePlayerUI(float showTime)
    {
        RightSkillPanel.transform.DOLocalMove(new Vector3(380, 220, 0), showTime);
        MissionState.transform.DOLocalMove(new Vector3(70, -550, 0), showTime);
        PauseBtn.transform.DOLocalMove(new Vector3(-175, -550, 0), showTime);
    }

    /// <summary>
    /// Unlike HidePlayerUI this jumps without a tween, pushes the right panel much further out (x
    /// 1180 instead of 380) and also moves the left panel and disables the bottom skill panel.
    /// </summary>
    public void HidePanel()
    {
        RightSkillPanel.transform.localPosition = new Vector3(1180, 220, 0);
        LeftPanel.transform.localPosition = new Vector3(-1000, 0, 0);
        BottomSkillPanel.SetActive(false);
    }

    /// <summary>
    /// Restores the right panel to the same x 180 that ShowPlayerUI tweens it to. The bottom skill
    /// panel is not re-enabled here.
    /// </summary>
    public void ShowPanel()
    {
        RightSkillPanel.transform.localPosition = new Vector3(180, 220, 0);
        LeftPanel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Snaps each element to its hidden spot first so the one-second tweens always start from the
    /// same place. The right panel moves 200 units left (x 380 to 180), and the mission state and
    /// pause button rise 200 units (y -550 to -350).
    /// </summary>
    public void ShowPlayerUI()
    {
        RightSkillPanel.SetActive(true);
        PauseBtn.SetActive(true);

        // In this mode the bottom skill panel replaces the mission state, and the invincible and
        // multiple-coin buttons start flashing.
        if (PlayerData.Instance.IsWuJinGameMode())
        {
            BottomSkillPanel.SetActive(true);
            MissionState.SetActive(false);
            StartCoroutine(FlashingEffect(InvincibleItemData.GetComponent<tk2dSprite>()));
            StartCoroutine(FlashingEffect(MultipleCoinItemData.GetComponent<tk2dSprite>()));
        }
        else
        {
            BottomSkillPanel.SetActive(false);
            MissionState.SetActive(true);
            MissionState.transform.localPosition = new Vector3(70, -550, 0);
            MissionState.transform.DOLocalMove(new Vector3(70, -350, 0), 1);
        }

        RightSkillPanel.transform.localPosition = new Vector3(380, 220, 0);
        PauseBtn.transform.localPosition = new Vector3(-175, -550, 0);
        RightSkillPanel.transform.DOLocalMove(new Vector3(180, 220, 0), 1);
        PauseBtn.transform.DOLocalMove(new Vector3(-175, -350, 0), 1);
    }

    /// <summary>
    /// Pulses the sprite's alpha until the run distance reaches 180. It waits without changing
    /// alpha while the game is paused, and stops early if the sprite's object is deactivated, for
    /// example after the item is used. When the loop ends normally it hides the whole bottom skill
    /// panel.
    /// </summary>
    IEnumerator FlashingEffect(tk2dSprite sprite)
    {
        Color color = sprite.color;
        float alphaSpeed = 1;
        while (GameData.Instance.RunDistance < 180f)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            if (!sprite.gameObject.activeSelf)
                yield break;
            // alphaSpeed is subtracted, so -1 brightens and 3 fades. At 60 fps (dt about 0.0167)
            // alpha drops from 1 to below 0 in about 1/3 s and climbs back in about 1 s.
            if (color.a < 0)
            {
                alphaSpeed = -1;
            }
            else if (color.a >= 1)
            {
                alphaSpeed = 3;
            }
            color.a -= Time.deltaTime * alphaSpeed;
            sprite.color = color;
            yield return 0;
        }
        BottomSkillPanel.SetActive(false);
    }

    void PauseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        PauseBox.Instance.Show();
    }
    /// <summary>
    /// Uses one owned magnet if the count is above zero. Otherwise it looks up the magnet's price
    /// and currency in BuySkillData and pays directly if the balance covers it. If not, it opens
    /// the coin or jewel gift box with UseMagnetCallBack and returns. For any other currency type
    /// nothing opens and nothing is used.
    /// </summary>
    void UseMagnetOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (GameData.Instance.IsDead)
            return;
        magnetNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet);
        if (magnetNum <= 0)
        {
            // The cost is stored as a string, so int.Parse throws if the table holds a
            // non-integer.
            int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.Magnet.ToString()));
            PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.Magnet.ToString());
            if (PlayerData.Instance.GetItemNum(useType) >= useCost)
            {
                PlayerData.Instance.ReduceItemNum(useType, useCost);
            }
            else
            {
                if (useType == PlayerData.ItemType.Coin)
                {
                    GameGiftBox.Instance.Show(GiftType.CoinGift, UseMagnetCallBack);
                }
                else if (useType == PlayerData.ItemType.Jewel)
                {
                    GameGiftBox.Instance.Show(GiftType.JewelGift, UseMagnetCallBack);
                }
                return;
            }
        }
        else
        {
            magnetNum--;
            PlayerData.Instance.SetItemNum(PlayerData.ItemType.Magnet, magnetNum);
        }
        // Reached by both the owned-item path and the direct-purchase path, so the use counter,
        // effect and analytics event fire once per successful use.
        GameData.Instance.UsePropsCounts++;
        PlayerController.Instance.StartMagnetCheck(GameData.MagnetUseTime);
        // The analytics payload alternates labels and values: mode, game mode, level, and "Level_"
        // plus the selected level.
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_Magnet, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    /// <summary>
    /// Handed to the gift box shown above. It repeats the purchase path of UseMagnetOnClick: it
    /// deducts the price, counts the use, starts the magnet and sends the same event.
    /// </summary>
    void UseMagnetCallBack()
    {
        int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.Magnet.ToString()));
        PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.Magnet.ToString());
        PlayerData.Instance.ReduceItemNum(useType, useCost);
        GameData.Instance.UsePropsCounts++;
        PlayerController.Instance.StartMagnetCheck(GameData.MagnetUseTime);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_Magnet, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    /// <summary>
    /// The shield is not consumed here; the click only opens ProtectShieldBox, which pauses the
    /// game and offers a purchase.
    /// </summary>
    void UseProtectShieldOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (GameData.Instance.IsDead)
            return;
        ProtectShieldBox.Instance.Show();
    }
    /// <summary>
    /// Follows the same own-or-buy-or-gift flow as the magnet button. It has no button-click sound,
    /// and plays the full-power sound only once the item is actually used.
    /// </summary>
    void UseFullPowerOnClick()
    {
        if (GameData.Instance.IsDead)
            return;
        fullPowerNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.FullPower);
        if (fullPowerNum <= 0)
        {
            int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.FullPower.ToString()));
            PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.FullPower.ToString());
            if (PlayerData.Instance.GetItemNum(useType) >= useCost)
            {
                PlayerData.Instance.ReduceItemNum(useType, useCost);
            }
            else
            {
                if (useType == PlayerData.ItemType.Coin)
                {
                    GameGiftBox.Instance.Show(GiftType.CoinGift, UseFullPowerCallBack);
                }
                else if (useType == PlayerData.ItemType.Jewel)
                {
                    GameGiftBox.Instance.Show(GiftType.JewelGift, UseFullPowerCallBack);
                }
                return;
            }
        }
        else
        {
            fullPowerNum--;
            PlayerData.Instance.SetItemNum(PlayerData.ItemType.FullPower, fullPowerNum);
        }
        GameData.Instance.UsePropsCounts++;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.FullPower);
        PlayerController.Instance.StartFullPower(GameData.FullPowerTime);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_FullPower, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    /// <summary>
    /// Gift-box continuation for full power; it deducts the price and applies the effect as the
    /// click handler's purchase path does.
    /// </summary>
    void UseFullPowerCallBack()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.FullPower);
        int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.FullPower.ToString()));
        PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.FullPower.ToString());
        PlayerData.Instance.ReduceItemNum(useType, useCost);
        GameData.Instance.UsePropsCounts++;
        PlayerController.Instance.StartFullPower(GameData.FullPowerTime);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_FullPower, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    /// <summary>
    /// Same own-or-buy-or-gift flow; once used, the multiple-coin button is deactivated, which also
    /// ends its FlashingEffect coroutine. Unlike the other items it sends no analytics event.
    /// </summary>
    void UseMultipleCoinOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (GameData.Instance.IsDead)
            return;
        multipleCoinNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.MultipleCoin);
        if (multipleCoinNum <= 0)
        {
            int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.MultipleCoin.ToString()));
            PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.MultipleCoin.ToString());
            if (PlayerData.Instance.GetItemNum(useType) >= useCost)
            {
                PlayerData.Instance.ReduceItemNum(useType, useCost);
            }
            else
            {
                if (useType == PlayerData.ItemType.Coin)
                {
                    GameGiftBox.Instance.Show(GiftType.CoinGift, UseMultipleCoinCallBack);
                }
                else if (useType == PlayerData.ItemType.Jewel)
                {
                    GameGiftBox.Instance.Show(GiftType.JewelGift, UseMultipleCoinCallBack);
                }
                return;
            }
        }
        else
        {
            multipleCoinNum--;
            PlayerData.Instance.SetItemNum(PlayerData.ItemType.MultipleCoin, multipleCoinNum);
        }
        GameData.Instance.UsePropsCounts++;
        PlayerController.Instance.StartMultipleCoin();
        MultipleCoinItemData.gameObject.SetActive(false);
    }
    /// <summary>
    /// Gift-box continuation for multiple coin, and it also hides the button.
    /// </summary>
    void UseMultipleCoinCallBack()
    {
        int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.MultipleCoin.ToString()));
        PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.MultipleCoin.ToString());
        PlayerData.Instance.ReduceItemNum(useType, useCost);
        GameData.Instance.UsePropsCounts++;
        PlayerController.Instance.StartMultipleCoin();
        MultipleCoinItemData.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same own-or-buy-or-gift flow for invincibility. It passes a literal 10 to StartInvincible,
    /// where magnet and full power pass GameData constants, and it hides the button after use.
    /// </summary>
    void UseInvincibleOnClick()
    {
        if (GameData.Instance.IsDead)
            return;
        InvincibleNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Invincible);
        if (InvincibleNum <= 0)
        {
            int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.Invincible.ToString()));
            PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.Invincible.ToString());
            if (PlayerData.Instance.GetItemNum(useType) >= useCost)
            {
                PlayerData.Instance.ReduceItemNum(useType, useCost);
            }
            else
            {
                if (useType == PlayerData.ItemType.Coin)
                {
                    GameGiftBox.Instance.Show(GiftType.CoinGift, UseInvincibleCallBack);
                }
                else if (useType == PlayerData.ItemType.Jewel)
                {
                    GameGiftBox.Instance.Show(GiftType.JewelGift, UseInvincibleCallBack);
                }
                return;
            }
        }
        else
        {
            InvincibleNum--;
            PlayerData.Instance.SetItemNum(PlayerData.ItemType.Invincible, InvincibleNum);
        }
        GameData.Instance.UsePropsCounts++;
        PlayerController.Instance.StartInvincible(10);
        InvincibleItemData.gameObject.SetActive(false);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_Invincible, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    /// <summary>
    /// Gift-box continuation for invincibility, mirroring the purchase path above.
    /// </summary>
    void UseInvincibleCallBack()
    {
        int useCost = int.Parse(BuySkillData.Instance.GetCost(PlayerData.ItemType.Invincible.ToString()));
        PlayerData.ItemType useType = BuySkillData.Instance.GetBuyType(PlayerData.ItemType.Invincible.ToString());
        PlayerData.Instance.ReduceItemNum(useType, useCost);
        GameData.Instance.UsePropsCounts++;
        PlayerController.Instance.StartInvincible(10);
        InvincibleItemData.gameObject.SetActive(false);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_Invincible, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    /// <summary>
    /// Works only while PlayerInfo marks the skill as ready. Clearing IsSkillActive here means a
    /// second click does nothing until something sets it true again. The ready particle is stopped
    /// and hidden before the skill starts for the model stored by InitData.
    /// </summary>
    void UseOwnSkillOnClick()
    {
        if (GameData.Instance.IsDead)
            return;
        if (!PlayerInfo.Instance.IsSkillActive)
            return;
        OwnSkillParticle.Stop();
        OwnSkillParticle.gameObject.SetActive(false);
        PlayerInfo.Instance.IsSkillActive = false;
        GameData.Instance.SetPlayerDestroy(0);
        PlayerController.Instance.StartPlayerSkill(modelId);
    }

    /// <summary>
    /// Subscribes to the five count events on the PlayerData singleton. OnDisable removes the same
    /// handlers, so the singleton keeps no reference to a disabled HUD. PlayerData.Instance must
    /// exist before this object is enabled.
    /// </summary>
    void OnEnable()
    {
        PlayerData.Instance.MagnetChangeEvent += MagnetChange;
        PlayerData.Instance.MultipleCoinChangeEvent += MultipleCoinChange;
        PlayerData.Instance.ProtectSheildChangeEvent += ProtectSheildChange;
        PlayerData.Instance.FullPowerChangeEvent += FullPowerChange;
        PlayerData.Instance.InvincibleChangeEvent += InvincibleChange;
    }
    void OnDisable()
    {
        PlayerData.Instance.MagnetChangeEvent -= MagnetChange;
        PlayerData.Instance.MultipleCoinChangeEvent -= MultipleCoinChange;
        PlayerData.Instance.ProtectSheildChangeEvent -= ProtectSheildChange;
        PlayerData.Instance.FullPowerChangeEvent -= FullPowerChange;
        PlayerData.Instance.InvincibleChangeEvent -= InvincibleChange;
    }
    /// <summary>
    /// The count handlers write through Instance, so they depend on Init having set it.
    /// </summary>
    void MagnetChange(int magnet)
    {
        Instance.MagnetItemData.SetNumberText(magnet);
    }

    void MultipleCoinChange(int multipleCoin)
    {
        Instance.MultipleCoinItemData.SetNumberText(multipleCoin);
    }

    /// <summary>
    /// Besides updating the counter, it raises the shield as soon as a positive count arrives. That
    /// happens only mid-run, before the game ends, and while no shield is already up, so a count
    /// change before the run or during an active shield only refreshes the number.
    /// </summary>
    void ProtectSheildChange(int protectSheild)
    {
        Instance.ProtectShieldItemData.SetNumberText(protectSheild);
        if (protectSheild > 0 && GameData.Instance.isStartRun && !GameData.Instance.IsGameEnd && !GameData.Instance.isProtectShield)
        {
            PlayerController.Instance.ShowProtectShield();
        }
    }

    void FullPowerChange(int fullPower)
    {
        Instance.FullPowerItemData.SetNumberText(fullPower);
    }

    void InvincibleChange(int invincible)
    {
        Instance.InvincibleItemData.SetNumberText(invincible);
    }
}
