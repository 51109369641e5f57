/*
 * Runs the daily sign-in dialog. Init reads the stored streak count and last sign-in date and
 * works out how many calendar days have passed. It then either marks today as done or builds seven
 * day tiles and three bonus previews. Show opens the box only while today is unsigned. OnClick
 * advances or restarts the streak, animates the progress bar and fills the award page, recording
 * each reward in three parallel lists. SureButton pays those rewards out, saves the new count and
 * date, and closes the box; Init must run first, since the others use the day gap, count and time
 * it sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SigninBox : UIBoxBase
{
    /// <summary>
    /// Set by Init to the box that ran it last.
    /// </summary>
    public static SigninBox Instance;

    /// <summary>
    /// Local position that Hide slides the box to; the box stays active there.
    /// </summary>
    private Vector3 hidePos = new Vector3(-1000, 0, 0);

    private float playTime = 0.4f;

    public GameObject SignInContent;
    public GameObject AwardContent;

    public Transform SignInItemParent;
    public Transform ContinueItemParent;
    public Transform AwardItemParent;

    public ProgressBar progressSignin;

    /// <summary>
    /// The three bonus preview tiles; InitData makes them, and the ContinuouThreeAwardBtn,
    /// ContinuouFiveAwardBtn and ContinuouSevenAwardBtn buttons refill them.
    /// </summary>
    private List<ContinueItem> ContinueItemList = new List<ContinueItem>();
    /// <summary>
    /// The seven day tiles, with index equal to day minus 1. OnClick indexes this list with
    /// SignInCount - 1, so InitData must have filled it.
    /// </summary>
    private List<SigninItem> SignInItemList = new List<SigninItem>();

    /// <summary>
    /// Parallel lists: entry i of each describes one granted reward. OnClick fills them and
    /// SureButton pays them out by index.
    /// </summary>
    private List<string> AwardIconNameList = new List<string>();
    private List<int> AwardCountList = new List<int>();
    private List<PlayerData.ItemType> AwardTypeList = new List<PlayerData.ItemType>();

    private DateTime nowTime;
    [HideInInspector]
    public float SignInPercent;//签到卡的进度
    /// <summary>
    /// Bar value before today's sign-in; OnClick's tween starts from it.
    /// </summary>
    private float LastSignInPercent;
    /// <summary>
    /// Days in the current streak, from 0 to 7.
    /// </summary>
    private int SignInCount;
    /// <summary>
    /// Keeps the stored value even after Init resets SignInCount, so OnClick can still see a
    /// finished 3, 5 or 7 day streak.
    /// </summary>
    private int LastSignInCount; //上次签到数
    /// <summary>
    /// Stays 0 on a first sign-in, and OnClick then starts the streak at 1 as it does after a
    /// break.
    /// </summary>
    private float DeltaDay;//现在时间与上次签到时间的时间差，单位 天
    [HideInInspector]
    public bool IsSignIn; //今天是否已签到

    private float SignInItemLength = 95;
    private float SignInFirstItemPos = -142.5f;
    private float ContinueItemLength = 80;

    /// <summary>
    /// Prefabs loaded from Resources in Init and reused for every tile and award item.
    /// </summary>
    private UnityEngine.Object AwardItemObj;
    private UnityEngine.Object ContinueItemObj;
    private UnityEngine.Object SignInItemObj;


    public override void Init()
    {
        Instance = this;
        // The null checks stop a repeated Init from loading the prefabs again.
        if (this.AwardItemObj == null)
        {
            this.AwardItemObj = Resources.Load("UIScene/AwardItem");
        }
        if (this.ContinueItemObj == null)
        {
            this.ContinueItemObj = Resources.Load("UIScene/ContinueItem");
        }
        if (this.SignInItemObj == null)
        {
            this.SignInItemObj = Resources.Load("UIScene/SignInItem");
        }

        // Read once; SureButton stores this same moment as the sign-in date, not the time of the
        // click.
        nowTime = System.DateTime.Now;
        string lastDateStr = PlayerData.Instance.GetLastSignInDate();
        SignInCount = PlayerData.Instance.GetSignInTimes();
        LastSignInCount = SignInCount;
        // No stored date and a zero count mean the player has never signed in. IsSignIn stays
        // false, so Show will open the box.
        if (string.IsNullOrEmpty(lastDateStr) && SignInCount == 0)//第一次签到
        {
            // Daily achievements are created here only while the flag shows none exist, and
            // setting the flag keeps this from repeating.
            if (PlayerData.Instance.GetIsCreatemeiRiAchivement() == 0)
            {
                AchievementCheckManage.Instance.CreatRandomMeiRiAchieve();
                PlayerData.Instance.SetIsCreatemeiRiAchivement(true);
                AchievementCheckManage.Instance.CreateTotalAchievement(AchievementCheckType.Meiri);
            }
            SetProgressData();
            this.InitData();
            return;
        }
        // Parses the string that SureButton saved with nowTime.ToString(); .Date drops the time of
        // day on both sides.
        DeltaDay = (float)(nowTime.Date - DateTime.Parse(lastDateStr).Date).TotalDays;

        // DeltaDay counts calendar days. Signing at 23:00 and coming back at 08:00 gives 1, a new
        // day of the streak.
        if (DeltaDay < 1)//小于1天
        {
            // Same day, or a stored date in the future, which also gives less than 1: today counts
            // as signed, so no tiles are built and Show does nothing.
            SetProgressData();
            IsSignIn = true;
        }
        else if (DeltaDay < 2)//大于一天小于2天
        {
            // A full 7-day streak wraps: the count becomes 0, so OnClick makes it 1, while
            // LastSignInCount still holds 7 for the bonus.
            if (SignInCount == 7)
            {
                SignInCount = 0;
            }
            SetProgressData();
            IsSignIn = false;
            this.InitData();
            // Clearing the flag lets SureButton create a fresh set of daily achievements today.
            PlayerData.Instance.SetIsCreatemeiRiAchivement(false);
        }
        else//大于等于两天
        {
            // Two or more days passed: the streak restarts, but LastSignInCount still holds the
            // old count.
            SignInCount = 0;
            SetProgressData();
            IsSignIn = false;
            this.InitData();
            PlayerData.Instance.SetIsCreatemeiRiAchivement(false);
        }

    }

    /// <summary>
    /// Builds the day tiles and preview tiles. Init calls it only when today is unsigned, so both
    /// lists stay empty after a same-day Init.
    /// </summary>
    private void InitData()
    {
        int dataRow;

        dataRow = 7;
        for (int i = 1; i <= dataRow; i++)
        {
            GameObject go = Instantiate(SignInItemObj)as GameObject;
            go.transform.parent = this.SignInItemParent;
            go.name = "SignInItem" + i;
            // Days 1 to 4 form the top row at x = -142.5 + 95*(i-1), giving -142.5, -47.5, 47.5
            // and 142.5. Days 5 to 7 form the lower row at x = 95*(i-6), giving -95, 0 and 95.
            if (i < 5)
            {
                go.transform.localPosition = new Vector3(SignInFirstItemPos + SignInItemLength * (i - 1), 75, 0);
            }
            else
            {
                go.transform.localPosition = new Vector3(SignInItemLength * (i - 6), -60, 0);
            }

            SigninItem item = go.GetComponent<SigninItem>();

            // Days up to the stored count show their signed mark.
            if (i <= SignInCount)
            {
                item.Init(i, true);
            }
            else
            {
                item.Init(i, false);
            }
            SignInItemList.Add(item);
        }

        dataRow = 3;
        for (int i = 1; i <= dataRow; i++)
        {
            GameObject go = Instantiate(ContinueItemObj)as GameObject;
            go.transform.parent = this.ContinueItemParent;
            go.name = "ContinueItem" + i;
            // x = 80*(i-2) places the three previews at -80, 0 and 80.
            go.transform.localPosition = new Vector3(this.ContinueItemLength * (i - 2), 0, 0);
            ContinueItem item = go.GetComponent<ContinueItem>();
            // The previews start on reward row 10, the row the seven-day button shows.
            int rewardID = SigninRewardData.Instance.GetRewardId(10)[i - 1];
            int rewardCount = SigninRewardData.Instance.GetRewardCount(10)[i - 1];
            string rewardIconName = RewardData.Instance.GetIconName(rewardID);
            PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
            item.InitContinuouItem(rewardIconName, rewardCount, itemType);
            ContinueItemList.Add(item);
        }

    }


    /// <summary>
    /// Does nothing once today is signed. Otherwise the box starts at scale zero with the sign-in
    /// page up and the award page hidden, then grows to full size over playTime.
    /// </summary>
    public override void Show()
    {
        if (IsSignIn)
        {
            return;
        }
        else
        {
            UIBlackBGController.Instance.ShowBlackBG(UIBoxType.SigninBox, 0, 0.5f);
            SignInContent.SetActive(true);
            AwardContent.SetActive(false);
            this.transform.localPosition = Vector3.zero;
            this.transform.localScale = Vector3.zero;
            this.gameObject.SetActive(true);
            if (QualitySetting.IsHighQuality)
            {
                // The elastic ease is used only with the high-quality setting.
                this.transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
            }
            else
            {
                this.transform.DOScale(Vector3.one, playTime);
            }
        }
    }

    /// <summary>
    /// Slides the box off to hidePos and returns the backdrop and event layer to the main UI.
    /// </summary>
    public override void Hide()
    {
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.SigninBox, 0);
        UIController.Instance.Hide(UIBoxType.SigninBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        this.transform.DOLocalMove(hidePos, playTime).SetEase(Ease.OutBack);
    }


    /// <summary>
    /// With the award page up, back confirms and collects; otherwise it signs in, like the sign-in
    /// button.
    /// </summary>
    public override void Back()
    {
        if (this.AwardContent.activeSelf)
        {
            this.SureButton();
        }
        else
        {
            OnClick();
        }
    }

    /// <summary>
    /// Started by OnClick. After half a second it sets the award backdrop and the second-dialog
    /// event layer, then grows the award page from scale zero.
    /// </summary>
    IEnumerator DelayAward()
    {
        yield return new WaitForSeconds(0.5f);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.SigninReward, 0, 0.5f);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.SecondDialog);
        if (QualitySetting.IsHighQuality)
        {
            this.AwardContent.transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
        }
        else
        {
            this.AwardContent.transform.DOScale(Vector3.one, playTime);
        }

    }

    private void SetProgressData()
    {
        // For example, a count of 3 gives 3/7 ≈ 0.43. LastSignInPercent is set to the same value
        // so OnClick's tween starts from the value before the click.
        SignInPercent = ((float)SignInCount) / 7;
        LastSignInPercent = SignInPercent;
        ProgressUpdate();
    }

    private void ProgressUpdate()
    {
        progressSignin.SetProgress(SignInPercent);
    }

    //Sigin
    public void OnClick()
    {
        // The award is already up: a second tap signs in no second day.
        if (AwardContent.activeSelf)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Blink, 101);

        // Only a gap of exactly one calendar day continues the streak; a first sign-in (gap 0) or
        // a gap of two or more days starts at 1. A count of 7 was already reset to 0 in Init, so
        // it becomes 1 here.
        if (DeltaDay >= 1 && DeltaDay < 2)
        {
            SignInCount++;
        }
        else
        {
            SignInCount = 1;
        }
        // The tile for the new day plays its signed effect.
        SignInItemList[SignInCount - 1].SigninedEffect();
        SignInPercent = ((float)SignInCount) / 7;
        // From() reverses the tween, so the bar climbs from LastSignInPercent to the new
        // SignInPercent over 0.5 s and redraws on each update.
        DOTween.To(() => SignInPercent, (x) => SignInPercent = x, LastSignInPercent, 0.5f).From().OnUpdate(ProgressUpdate);
        
        // Scale zero before activation keeps the award page unseen until DelayAward grows it.
        this.AwardContent.transform.localScale = Vector3.zero;

        this.AwardContent.SetActive(true);

        StartCoroutine("DelayAward");
        // A streak restarting at day 1 can carry a bonus for the streak that ended. A stored count
        // of 3, 5 or 7 grants every entry of row 8, 9 or 10; any other count grants day 1's
        // reward.
        if (SignInCount == 1)
        {
            if (LastSignInCount == 3)
            {
                int dataRow = SigninRewardData.Instance.GetRewardId(8).Length;
                for (int i = 0; i < dataRow; i++)
                {
                    GameObject go = (GameObject)Instantiate(AwardItemObj);
                    go.transform.parent = this.AwardItemParent;
                    go.transform.localScale = Vector3.one;
                    // Entries sit 120 apart starting at -120, so three entries land at -120, 0 and
                    // 120.
                    go.transform.localPosition = new Vector3(-120 + i * 120, 0, 0);

                    int rewardID = SigninRewardData.Instance.GetRewardId(8)[i];
                    int rewardCount = SigninRewardData.Instance.GetRewardCount(8)[i];
                    string rewardIconName = RewardData.Instance.GetIconName(rewardID);
                    PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
                    // A coin entry also takes day 1's first reward count. For example, 200 bonus
                    // coins plus a day-1 count of 50 are shown and paid as 250.
                    if (itemType == PlayerData.ItemType.Coin)
                    {
                        rewardCount += SigninRewardData.Instance.GetRewardCount(1)[0];
                    }
                    AwardItem item = go.GetComponent<AwardItem>();
                    item.SetItemType(itemType);
                    item.SetIconSprite(rewardIconName);
                    item.SetRewardCount(rewardCount);
                    item.DelayShowParticleEffect();

                    // Recorded for SureButton, which pays one reward per list index.
                    AwardIconNameList.Add(rewardIconName);
                    AwardCountList.Add(rewardCount);
                    AwardTypeList.Add(itemType);
                }
            }
            else if (LastSignInCount == 5)
            {
                int dataRow = SigninRewardData.Instance.GetRewardId(9).Length;
                for (int i = 0; i < dataRow; i++)
                {
                    GameObject go = (GameObject)Instantiate(AwardItemObj);
                    go.transform.parent = this.AwardItemParent;
                    go.transform.localPosition = new Vector3(-120 + i * 120, 0, 0);
                    go.transform.localScale = Vector3.one;

                    int rewardID = SigninRewardData.Instance.GetRewardId(9)[i];
                    int rewardCount = SigninRewardData.Instance.GetRewardCount(9)[i];
                    string rewardIconName = RewardData.Instance.GetIconName(rewardID);
                    PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
                    if (itemType == PlayerData.ItemType.Coin)
                    {
                        rewardCount += SigninRewardData.Instance.GetRewardCount(1)[0];
                    }
                    AwardItem item = go.GetComponent<AwardItem>();
                    item.SetItemType(itemType);
                    item.SetIconSprite(rewardIconName);
                    item.SetRewardCount(rewardCount);
                    item.DelayShowParticleEffect();

                    AwardIconNameList.Add(rewardIconName);
                    AwardCountList.Add(rewardCount);
                    AwardTypeList.Add(itemType);
                }
            }
            else if (LastSignInCount == 7)
            {
                int dataRow = SigninRewardData.Instance.GetRewardId(10).Length;
                for (int i = 0; i < dataRow; i++)
                {
                    GameObject go = (GameObject)Instantiate(AwardItemObj);
                    go.transform.parent = this.AwardItemParent;
                    go.transform.localPosition = new Vector3(-120 + i * 120, 0, 0);
                    go.transform.localScale = Vector3.one;

                    int rewardID = SigninRewardData.Instance.GetRewardId(10)[i];
                    int rewardCount = SigninRewardData.Instance.GetRewardCount(10)[i];
                    string rewardIconName = RewardData.Instance.GetIconName(rewardID);
                    PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
                    if (itemType == PlayerData.ItemType.Coin)
                    {
                        rewardCount += SigninRewardData.Instance.GetRewardCount(1)[0];
                    }
                    AwardItem item = go.GetComponent<AwardItem>();
                    item.SetItemType(itemType);
                    item.SetIconSprite(rewardIconName);
                    item.SetRewardCount(rewardCount);
                    item.DelayShowParticleEffect();

                    AwardIconNameList.Add(rewardIconName);
                    AwardCountList.Add(rewardCount);
                    AwardTypeList.Add(itemType);
                }
            }
            else
            {
                // No bonus: a single centred day-1 reward.
                GameObject go = (GameObject)Instantiate(AwardItemObj);
                go.transform.parent = this.AwardItemParent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                int rewardID = SigninRewardData.Instance.GetRewardId(1)[0];
                int rewardCount = SigninRewardData.Instance.GetRewardCount(1)[0];
                string rewardIconName = RewardData.Instance.GetIconName(rewardID);
                PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
                AwardItem item = go.GetComponent<AwardItem>();
                item.SetItemType(itemType);
                item.SetIconSprite(rewardIconName);
                item.SetRewardCount(rewardCount);
                item.DelayShowParticleEffect();

                AwardIconNameList.Add(rewardIconName);
                AwardCountList.Add(rewardCount);
                AwardTypeList.Add(itemType);
            }
        }
        else
        {
            // Days 2 to 7 grant the first entry of the reward row numbered after the day.
            GameObject go = (GameObject)Instantiate(AwardItemObj);
            go.transform.parent = this.AwardItemParent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            int rewardID = SigninRewardData.Instance.GetRewardId(SignInCount)[0];
            int rewardCount = SigninRewardData.Instance.GetRewardCount(SignInCount)[0];
            string rewardIconName = RewardData.Instance.GetIconName(rewardID);
            PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
            AwardItem item = go.GetComponent<AwardItem>();
            item.SetItemType(itemType);
            item.SetIconSprite(rewardIconName);
            item.SetRewardCount(rewardCount);
            item.DelayShowParticleEffect();

            AwardIconNameList.Add(rewardIconName);
            AwardCountList.Add(rewardCount);
            AwardTypeList.Add(itemType);
        }

        // Reports the new streak length as an analytics event.
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.SignIn, new string[] {
            "用户连续签到天数",
            SignInCount.ToString()
        });
    }

    //领奖的点击确定
    public void SureButton()
    {
        // Confirmed within DelayAward's wait, the award's backdrop and layer are not set up after
        // the box closes.
        StopCoroutine("DelayAward");
        // The streak and date are saved only here, after the award page was shown.
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, 101);
        PlayerData.Instance.SetSignInTimes(SignInCount);
        // Init later parses this string back to find the day gap.
        PlayerData.Instance.SetLastSignInDate(nowTime.ToString());
        IsSignIn = true;

        LoadingPage.Instance.ShowMainInterfaceButton();

        // Each recorded reward is added by its type and count.
        for (int i = 0; i < AwardIconNameList.Count; i++)
        {
            PlayerData.Instance.AddItemNum(AwardTypeList[i], AwardCountList[i]);
        }
        // Creates the day's achievements if Init cleared the flag for a new day.
        if (PlayerData.Instance.GetIsCreatemeiRiAchivement() == 0)
        {
            AchievementCheckManage.Instance.CreatRandomMeiRiAchieve();
            PlayerData.Instance.SetIsCreatemeiRiAchivement(true);
        }

        Hide();
        UIController.Instance.Hide(UIBoxType.SigninBox);
    }

    //点击三天
    public void ContinuouThreeAwardBtn()
    {
        // Shows reward row 8 in the three preview tiles; the row needs at least three entries.
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        int dataRow = 3;
        for (int i = 0; i < dataRow; i++)
        {
            int rewardID = SigninRewardData.Instance.GetRewardId(8)[i];
            int rewardCount = SigninRewardData.Instance.GetRewardCount(8)[i];
            string rewardIconName = RewardData.Instance.GetIconName(rewardID);
            PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);

            ContinueItemList[i].InitContinuouItem(rewardIconName, rewardCount, itemType);
        }
    }

    //点击五天
    public void ContinuouFiveAwardBtn()
    {
        // Shows reward row 9 in the preview tiles, again reading three entries.
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        int dataRow = 3;
        for (int i = 0; i < dataRow; i++)
        {
            int rewardID = SigninRewardData.Instance.GetRewardId(9)[i];
            int rewardCount = SigninRewardData.Instance.GetRewardCount(9)[i];
            string rewardIconName = RewardData.Instance.GetIconName(rewardID);
            PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
            ContinueItemList[i].InitContinuouItem(rewardIconName, rewardCount, itemType);
        }
    }

    //点击七天按钮
    public void ContinuouSevenAwardBtn()
    {
        // Shows reward row 10 in the preview tiles, the row they start with.
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        int dataRow = 3;
        for (int i = 0; i < dataRow; i++)
        {
            int rewardID = SigninRewardData.Instance.GetRewardId(10)[i];
            int rewardCount = SigninRewardData.Instance.GetRewardCount(10)[i];
            string rewardIconName = RewardData.Instance.GetIconName(rewardID);
            PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardID);
            ContinueItemList[i].InitContinuouItem(rewardIconName, rewardCount, itemType);
        }
    }
}
