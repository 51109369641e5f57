/*
 * Shows the upgrade panel for one character model. Init derives the current level, the max level
 * and the max-level model id from the model id. Below max it fills current and next stats,
 * progress bars and the next upgrade's cost. At max it shows a full-level view instead. A paid
 * upgrade deducts the cost and steps the id by one. The one-key full-level purchase goes through a
 * separate box, whose callback grants two gift items and jumps straight to the max id. Each path
 * ends by calling Init again, which is where every state field is refreshed.
 */
using UnityEngine;

public class GameUpgradePart : MonoBehaviour
{
    [HideInInspector]
    public static GameUpgradePart Instance;

    public GameModelBox modelBox;

    public tk2dSprite roleIconSprite;
    public EasyFontTextMesh roleNameText;
    public EasyFontTextMesh levelText;
    public tk2dTextMesh upgradeCountText;
    public tk2dSprite upgradeTypeSprite;
    public ProgressBar powerProgressBar;
    public ProgressBar coinProgressBar;
    public GameObject UpgradeBtn;
    public GameObject MaxLevelSprite;
    public GameObject FullLevelContent;
    public GameObject DescContent;
    public EasyFontTextMesh DescText;
    public GameObject PowerUpgradeContent;
    public GameObject PowerFullLevelContent;
    public GameObject CoinUpgradeContent;
    public GameObject CoinFullLevelContent;

    public EasyFontTextMesh PowerOriginalText;
    public EasyFontTextMesh PowerUpgradeText;
    public EasyFontTextMesh PowerFullLevelText;
    public EasyFontTextMesh CoinOriginalText;
    public EasyFontTextMesh CoinUpgradeText;
    public EasyFontTextMesh CoinFullLevelText;

    public EasyFontTextMesh SkillDescText;

    public Transform GiftListTran;
    public BoxCollider FullLevelBtnCollider;
    public EasyFontTextMesh FullLevelText;

    /// <summary>
    /// Stats for the current, next and max level; the next values are only read while below max, so
    /// they can be stale at full level.
    /// </summary>
    private float curPower;
    private float nextPower;
    private float maxPower;
    private float curCoin;
    private float nextCoin;
    private float maxCoin;

    /// <summary>
    /// Current model id; UpgradeModel adds 1 per level and UpgradeToFullLevel sets it to
    /// maxModelId.
    /// </summary>
    private int modelId;
    private int maxModelId;
    private int curLevel;
    private int maxLevel;

    /// <summary>
    /// Cost and currency of the next level, read from the modelId + 1 entry, so the price is stored
    /// on the target level.
    /// </summary>
    private int upgradeCount;
    private PlayerData.ItemType upgradeType;

    public void Init(int modelId)
    {
        Instance = this;
        this.modelId = modelId;
        curLevel = IDTool.GetLevel(this.modelId);
        maxLevel = ModelData.Instance.GetMaxLevel(modelId);
        // Keeps the hundreds part and adds the max level, e.g. modelId 1203 with maxLevel 10 gives
        // 1200 + 10 = 1210.
        maxModelId = (modelId / 100) * 100 + maxLevel;
        roleIconSprite.SetSprite("role_" + SingletonBase<PlayerData>.Instance.GetPlayerSkillNameByModelId(modelId));
        roleNameText.text = ModelData.Instance.GetName(modelId);
        levelText.text = "LV." + curLevel + "/" + maxLevel;
        SkillDescText.text = ModelData.Instance.GetSkillDesc(modelId);
        if (curLevel < maxLevel)
        {
            ShowFullLevelContent(false);
            curPower = ModelData.Instance.GetPower(modelId);
            nextPower = ModelData.Instance.GetPower(modelId + 1);
            maxPower = ModelData.Instance.GetPower(maxModelId);
            curCoin = ModelData.Instance.GetCoinAddPercent(modelId);
            nextCoin = ModelData.Instance.GetCoinAddPercent(modelId + 1);
            maxCoin = ModelData.Instance.GetCoinAddPercent(maxModelId);
            PowerOriginalText.text = curPower.ToString();
            PowerUpgradeText.text = nextPower.ToString();
            // Coin bonuses are stored as fractions, e.g. 0.15 displays as "15%".
            CoinOriginalText.text = curCoin * 100 + "%";
            CoinUpgradeText.text = nextCoin * 100 + "%";

            // Both bars show progress toward the max level, e.g. a power of 40 against a max of
            // 100 gives 0.4.
            powerProgressBar.SetProgress(curPower / maxPower);
            coinProgressBar.SetProgress(curCoin / maxCoin);

            upgradeType = ModelData.Instance.GetUpgradeType(modelId + 1);
            upgradeCount = ModelData.Instance.GetUpgradeCount(modelId + 1);
            upgradeTypeSprite.SetSprite(ModelData.Instance.GetUpgradeTypeSprite(modelId + 1));
            upgradeCountText.text = upgradeCount.ToString();
            SetFullLevelGiftData();
        }
        else
        {
            ShowFullLevelContent(true);
            maxPower = ModelData.Instance.GetPower(maxModelId);
            maxCoin = ModelData.Instance.GetCoinAddPercent(maxModelId);
            PowerFullLevelText.text = maxPower.ToString();
            CoinFullLevelText.text = maxCoin * 100 + "%";
            powerProgressBar.SetProgress(1);
            coinProgressBar.SetProgress(1);
            DescText.text = ModelData.Instance.GetDescription(maxModelId);
        }
    }
    
    /// <summary>
    /// Refreshes the button state, then fills the GiftItem1 and GiftItem2 slots from
    /// FullLevelGiftData indices 1 and 2, drawing each icon at 0.8 scale with an "X" before the
    /// count.
    /// </summary>
    private void SetFullLevelGiftData()
    {
        PayVersionSetting();

        Transform giftItemTran;

        for (int i = 1; i <= 2; i++)
        {
            giftItemTran = GiftListTran.FindChild("GiftItem" + i);
            giftItemTran.GetComponent<tk2dSprite>().SetSprite(FullLevelGiftData.Instance.GetGiftIcon(i));
            giftItemTran.GetComponent<tk2dSprite>().scale = new Vector3(0.8f, 0.8f, 0.8f);
            giftItemTran.FindChild("NameText").GetComponent<EasyFontTextMesh>().text = FullLevelGiftData.Instance.GetGiftDesc(i);
            giftItemTran.FindChild("CountText").GetComponent<tk2dTextMesh>().text = "X" + FullLevelGiftData.Instance.GetGiftCount(i);
        }
    }
    private void PayVersionSetting()
    {
        // Applies only in the pay version. If the one-key full-level purchase is inactive, the
        // collider is disabled so the button cannot be tapped, and the label reads "full-level
        // reward"; otherwise the button is enabled and reads "one-key full level". Outside the pay
        // version the collider and label are left untouched.
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable())
        {
            if (!SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.OneKeyToFullLevel))
            {
                FullLevelBtnCollider.enabled = false;
                FullLevelText.text = "满级奖励";
            }
            else
            {
                FullLevelBtnCollider.enabled = true;
                FullLevelText.text = "一键满级";
            }
        }
    }
    /// <summary>
    /// Toggles four pairs of objects in opposite directions, so exactly one of each pair is
    /// visible.
    /// </summary>
    public void ShowFullLevelContent(bool isFullLevel)
    {
        UpgradeBtn.SetActive(!isFullLevel);
        MaxLevelSprite.SetActive(isFullLevel);
        FullLevelContent.SetActive(!isFullLevel);
        DescContent.SetActive(isFullLevel);
        PowerUpgradeContent.SetActive(!isFullLevel);
        PowerFullLevelContent.SetActive(isFullLevel);
        CoinUpgradeContent.SetActive(!isFullLevel);
        CoinFullLevelContent.SetActive(isFullLevel);
    }
    /// <summary>
    /// Grants the same two gifts that SetFullLevelGiftData shows (indices 1 and 2), saves the max
    /// id as the model state, selects it and rebuilds the panel.
    /// </summary>
    public void UpgradeToFullLevel()
    {
        //满级一键升级大礼包
        for (int i = 1; i <= 2; i++)
        {
            SingletonBase<PlayerData>.Instance.AddItemNum(FullLevelGiftData.Instance.GetItemType(i), FullLevelGiftData.Instance.GetGiftCount(i));
        }

        SingletonBase<PlayerData>.Instance.UpdateModelState(maxModelId);
        MonoSingletonBase<GameData>.Instance.selectedModelId = maxModelId;
        Init(maxModelId);
    }
	
    public void UpgradeModel()
    {
        // Advances one level, saves and selects the new id, then rebuilds the panel; the event
        // afterwards reports the new name and id.
        modelId += 1;
        SingletonBase<PlayerData>.Instance.UpdateModelState(modelId);
        MonoSingletonBase<GameData>.Instance.selectedModelId = modelId;
        Init(modelId);

        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Player_Upgrade, new string[] { "角色升级", ModelData.Instance.GetName(modelId) + "_" + modelId });
    }
    private void UpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        // If the player is short, a coin or jewel gift box opens, and its callback finishes the
        // upgrade; any other currency type does nothing here. If the player can afford it, the
        // cost is deducted before the upgrade.
        if (SingletonBase<PlayerData>.Instance.GetItemNum(upgradeType) < upgradeCount)
        {   
            if (upgradeType == PlayerData.ItemType.Coin)
            {
                GameGiftBox.Instance.Show(GiftType.CoinGift, GameGiftBoxCallBack);
            }
            else if (upgradeType == PlayerData.ItemType.Jewel)
            {   
                GameGiftBox.Instance.Show(GiftType.JewelGift, GameGiftBoxCallBack);
            }
        }
        else
        {
            SingletonBase<PlayerData>.Instance.ReduceItemNum(upgradeType, upgradeCount);
            UpgradeModel();
        }
    }
    /// <summary>
    /// Runs the same deduct-then-upgrade as the affordable branch once the gift box reports back.
    /// </summary>
    private void GameGiftBoxCallBack()
    {
        SingletonBase<PlayerData>.Instance.ReduceItemNum(upgradeType, upgradeCount);
        UpgradeModel();
    }

    public void UpgradeToFullLevelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CoinCollision);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.MagnetBlink);
        
        // Passes this panel so the box can report the payment result to
        // UpgradeToFullLevelCallBack.
        GameOneKeyFullLevelBox.Instance.InitData(modelId, this);
        GameOneKeyFullLevelBox.Instance.Show();
    }

    public void UpgradeToFullLevelCallBack(string result)
    {
        // Only the exact string "Success" upgrades. Because UpgradeToFullLevel re-runs Init with
        // the max id, the event below reports the max-level id.
        if (result.CompareTo("Success") == 0)
        {
            GameOneKeyFullLevelBox.Instance.Hide();
            UpgradeToFullLevel();

            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_OneKeyFullLevel, new string[] { "角色满级", ModelData.Instance.GetName(modelId) + "_" + modelId });
        }
        else
        {
            // A failure is only logged ("payment failed"); the panel and the player data are left
            // unchanged.
            Debug.Log("支付失败");
        }
    }
}
