/*
 * Drives the level-challenge dialog. Show(int) records the level, and the parameterless Show fills
 * in the title, strength cost, target, drop icons and three skill slots, then slides the box from
 * x = 1000 to the origin. A challenge tap spends strength, applies the chosen skills to player
 * data and floats a "-N" label upward; when the float ends, the game mode is set and the play
 * scene loads. Hide slides the box on to x = -1000 and deactivates it when the slide ends.
 * playTime is shared: Show sets it, the float reuses it and Hide resets it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 挑战界面控制
/// </summary>
public class LevelInfoBoxControl : UIBoxBase
{

    public static LevelInfoBoxControl Instance;

    public tk2dSprite TargetIcon;
    public Transform Target;
    public EasyFontTextMesh Desc;

    public Transform FruitListTran;

    public Transform SkillContent;
    /// <summary>
    /// Scratch reference reused for whichever of the three skill items is being processed.
    /// </summary>
    LevelInfoSkillItemData skillItemData;

    /// <summary>
    /// Set by Show(int) and read by the parameterless Show, so Show(int) must run first for the
    /// right level to appear.
    /// </summary>
    int curLevel;


    public EasyFontTextMesh reduceStrengthCountText;

    public EasyFontTextMesh showReduceStrengthCountText;

    /// <summary>
    /// Strength cost of curLevel, read in Show and spent in ChallengeBtnOnClick.
    /// </summary>
    int useStrength;



    public EasyFontTextMesh title;




    /// <summary>
    /// Starts at 0.4; Show overwrites it with 0.5 or 0.3 depending on quality, and the "-N" label
    /// float then uses that value.
    /// </summary>
    float playTime = 0.4f;
    Vector3 hidePos = new Vector3(1000, 0, 0);

    /// <summary>
    /// Both counts are reset to 0 in InitSkillContent each time the box is shown.
    /// </summary>
    [HideInInspector]
    public int UseCoinCount;
    [HideInInspector]
    public int UseJewelCount;



    /// <summary>
    /// 子类实现初始化方法
    /// </summary>
    public override void Init()
    {
        Instance = this;
    }

    public void Show(int curLevel)
    {
        this.curLevel = curLevel;
        UIController.Instance.Show(UIBoxType.LevelInfoBox);

    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Show()
    {
        useStrength = LevelData.Instance.GetUseStrength(curLevel);
        reduceStrengthCountText.text = "x" + useStrength;
        showReduceStrengthCountText.text = "-" + useStrength;
        // The "-N" label starts on top of the "xN" cost label and stays hidden until the challenge
        // tap makes it float up.
        showReduceStrengthCountText.transform.localPosition = reduceStrengthCountText.transform.localPosition;
        showReduceStrengthCountText.gameObject.SetActive(false);
        title.text = "第" + curLevel + "关";
        //目标设置
        SetLevelTarget();
        //掉落设置
        SetLevelDiaoluo();
        //技巧设置
        InitSkillContent();
        gameObject.SetActive(true);
        // A hide still sliding out is stopped, so its callback cannot deactivate the box.
        transform.DOKill();
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.LevelInfoBox);
        // Snaps to x = 1000 before sliding in; Hide leaves the box at -1000, so each opening
        // enters from the same side.
        transform.localPosition = hidePos;
        if (QualitySetting.IsHighQuality)
        {
            // High quality gets a longer elastic slide; otherwise the slide is shorter and no ease
            // is set.
            playTime = 0.5f;
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        }
        else
        {
            playTime = 0.3f;
            transform.DOLocalMove(Vector3.zero, playTime);
        }
    }
    /// <summary>
    /// 退出
    /// </summary>
    public override void Hide()
    {

        // Reset because Show leaves playTime at 0.5 or 0.3.
        playTime = 0.4f;
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.LevelInfoBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIController.Instance.Hide(UIBoxType.LevelInfoBox);
        // HideCallBack deactivates the object only after the slide to -hidePos finishes.
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
    }
    /// <summary>
    /// 返回
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlaySoundType.Effect);

        Hide();
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    void SetLevelTarget()
    {
        string TargetStr = LevelData.Instance.GetLevelTargetStr(curLevel);//目标信息
        // The part before ':' is a sprite name, and '|' marks where the third count goes in the
        // text after it. Example: "apple:Collect | apples" with counts {10, 20, 30} gives sprite
        // "apple" and text "Collect 30 apples". The indexing below needs both separators and at
        // least three counts.
        string[] targetParts = TargetStr.Split(':');
        string[] desc = targetParts[1].Split('|');
        int[] TargetCount = LevelData.Instance.GetLevelTargetCountArr(curLevel);//目标个数
        TargetIcon.SetSprite(targetParts[0]);//目标图片
        Desc.text = desc[0] + TargetCount[2] + desc[1];//目标描述
        for (int i = 0; i < TargetCount.Length; i++)//目标个数
        {

            // Counts map to stars by position: count i goes to child "Star" plus (i+1).
            Target.FindChild("Star" + (i + 1)).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + TargetCount[i];
        }
    }

    void SetLevelDiaoluo()
    {
        int[] dropRewardIds = LevelData.Instance.GetLevelDrop(curLevel);
        // Uses five fixed slots, Fruit0 to Fruit4. With 3 drop ids, Fruit0 to Fruit2 show icons
        // and Fruit3 and Fruit4 are hidden; ids past the fifth are never shown.
        for (int i = 0; i < 5; i++)
        {
            Transform fruitsBgTran = FruitListTran.FindChild("Fruit" + i);
            if (i >= dropRewardIds.Length)
            {
                fruitsBgTran.gameObject.SetActive(false);
            }
            else
            {

                fruitsBgTran.gameObject.SetActive(true);
                fruitsBgTran.GetComponent<tk2dSprite>().SetSprite(RewardData.Instance.GetIconName(dropRewardIds[i]));
            }
        }
    }


    void InitSkillContent()
    {
        UseCoinCount = 0;
        UseJewelCount = 0;
        // LevelInfoSkillItem1 to 3 map to skill data indices 1 to 3, and every slot starts closed.
        int count = 3;
        for (int i = 1; i <= count; i++)
        {
            skillItemData = SkillContent.FindChild("LevelInfoSkillItem" + i).GetComponent<LevelInfoSkillItemData>();
            skillItemData.SetLevelData(this);
            skillItemData.SetDescName(LevelInfoSkillData.Instance.GetName(i));

            skillItemData.SetItemType(LevelInfoSkillData.Instance.GetType(i));

            skillItemData.SetIconSprite(LevelInfoSkillData.Instance.GetSkillIconName(i));
            skillItemData.SetCountText();
            skillItemData.SetCostType(LevelInfoSkillData.Instance.GetCostType(i));
            skillItemData.SetCostCount(LevelInfoSkillData.Instance.GetCostIconName(i), LevelInfoSkillData.Instance.GetCostCount(i));
            skillItemData.SetOpenState(false);
        }

        // Slot 2 is opened in advance only when the player's current challenge level is 1, this
        // box shows level 2, and at least one CrazyRun item is owned.
        if (PlayerData.Instance.GetCurrentChallengeLevel() == 1 && curLevel == 2 && PlayerData.Instance.GetItemNum(PlayerData.ItemType.CrazyRun) > 0)
        {
            SkillContent.FindChild("LevelInfoSkillItem" + 2).GetComponent<LevelInfoSkillItemData>().SetOpenState(true);
        }
    }
    void SetSkillData()
    {
        int count = 3;
        for (int i = 1; i <= count; i++)
        {
            skillItemData = SkillContent.FindChild("LevelInfoSkillItem" + i).GetComponent<LevelInfoSkillItemData>();
            bool isOpen = skillItemData.GetOpenFlag();
            PlayerData.ItemType itemType = skillItemData.GetItemType();


            switch (itemType)
            {
                case PlayerData.ItemType.FullSkill:
                    // The state is written whether the slot is open or closed, so a skill chosen
                    // for an earlier run is switched off when it is not chosen now. Item types
                    // other than these three leave every skill state unchanged.
                    PlayerData.Instance.SetFullSkillSkillState(isOpen);
                    if (isOpen)
                    {
                        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_FullSkill, "开场技巧补满", "Level_" + PlayerData.Instance.GetSelectedLevel());
                    }
                    break;
                case PlayerData.ItemType.CrazyRun:
                    PlayerData.Instance.SetCrazyRunSkillState(isOpen);
                    if (isOpen)
                    {

                        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_CrazyRun, "开场10秒狂奔", "Level_" + PlayerData.Instance.GetSelectedLevel());
                    }
                    break;
                case PlayerData.ItemType.RoleRelay:
                    PlayerData.Instance.SetRoleRelaySkillState(isOpen);
                    if (isOpen)
                    {

                        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Use_RoleRelay, "召唤角色接力", "Level_" + PlayerData.Instance.GetSelectedLevel());
                    }
                    break;
            }
            if (isOpen)
            {

                // An open slot uses one owned item when the player has any; otherwise it deducts
                // its cost count from its cost type.
                if (PlayerData.Instance.GetItemNum(itemType) > 0)
                {
                    PlayerData.Instance.ReduceItemNum(itemType, 1);
                }
                else
                {
                    PlayerData.Instance.ReduceItemNum(skillItemData.GetCostType(), skillItemData.GetCostCount());
                }

            }
        }
    }

    void ChallengeBtnOnClick()
    {
        // The "-N" label shows from the first tap until the scene loads; a second tap is ignored.
        if (showReduceStrengthCountText.gameObject.activeSelf)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.Effect);
        //设置当前选中的关卡
        PlayerData.Instance.SetSelectedLevel(curLevel);

        PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Strength, useStrength);
        showReduceStrengthCountText.gameObject.SetActive(true);
        // The label floats 50 units up over playTime, which is 0.5 or 0.3 from Show; the scene
        // load waits for OnComplete.
        showReduceStrengthCountText.transform.DOLocalMove(showReduceStrengthCountText.transform.localPosition + new Vector3(0, 50, 0), playTime).SetEase(Ease.Linear).OnComplete(ChallengeBtnOnClickFinished);



        // Skills are charged at the tap, before the scene load that follows the float.
        SetSkillData();
    }

    void ChallengeBtnOnClickFinished()
    {

        PlayerData.Instance.SetGameMode("XunBao");

        //进入选中关卡
        LoadingPage.Instance.LoadScene("PlayGameScene");
    }

    void CloseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlaySoundType.Effect);

        Hide();
    }




}
