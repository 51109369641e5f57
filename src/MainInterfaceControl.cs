/*
 * Runs the main menu screen. ShowButton moves the right, left and bottom panel groups to
 * off-screen offsets and slides them to the origin with an elastic ease. When the bottom slide
 * finishes, the heart sprite starts scale and position loops. The screen also shows two badges,
 * one from the conversion center's count and one from the player's score divided by the machine's
 * cost, plays a random start voice, and schedules background music and a gift check by method
 * name. Hide slides the groups back out, deactivates the object, reports to UIController and kills
 * the heart loops.
 */
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// 主页面UI逻辑控制
/// </summary>
public class MainInterfaceControl : UIBoxBase
{
    /// <summary>
    /// Set only in Init, so it stays null until this box has been initialized.
    /// </summary>
    public static MainInterfaceControl Instance;
    public EasyFontTextMesh TotalConverCount;
    public EasyFontTextMesh TotalTurnCount;
    public Transform LoveSpriteTran;
    public tk2dSprite TitleSprite;

    [HideInInspector]
    public Transform RightPartTran;
    [HideInInspector]
    public Transform LeftPartTran;
    [HideInInspector]
    public Transform BottomPartTran;
    //下面某边的按钮
    public GameObject TelephoneBtn;
    public GameObject NewActivityBtn;
    public GameObject ConversionCenterBtn;

    private int totalTurnNum = 0;
    private int totalConverNum = 0;

    /// <summary>
    /// Off-screen offsets for each panel group, 500 units past the edge on its own side; the groups
    /// rest at the local origin when shown.
    /// </summary>
    private Vector3 RightPartHidePos = new Vector3(500, 0, 0);
    private Vector3 LeftPartHidePos = new Vector3(-500, 0, 0);
    private Vector3 BottomPartHidePos = new Vector3(0, -500, 0);

    /// <summary>
    /// Duration in seconds of both the slide-in and the slide-out.
    /// </summary>
    private float playTime = 0.4f;

    public int TotalTurnNum {
        get { return totalTurnNum; }
        // Assigning also refreshes the turn badge, which is why Show and ShowButton assign through
        // the property rather than the field.
        set {
            totalTurnNum = value;
            ShowTotalTurnCount (totalTurnNum);
        }
    }

    public int TotalConverNum {
        get { return totalConverNum; }
        // Stores the value only; the conversion badge reads ConversionCenterControl instead of
        // this field.
        set {
            totalConverNum = value;
        }
    }

    public void SetTitleSprite()
    {
        if (PlatformSetting.Instance.ShowSpecialLogo)
        {
            TitleSprite.SetSprite("logo_shenhe");
        }
        else
        {
            TitleSprite.SetSprite("logo");
        }
    }

    public override void Init ()
    {
        Instance = this;
    }

    public override void Show ()
    {
        gameObject.SetActive (true);
        ShowButton ();
        ShowTotalConverCount ();

        // Integer division truncates: with a score of 250 and a cost of 100 the badge shows 2, and
        // below 100 it hides.
        TotalTurnNum = SingletonBase<PlayerData>.Instance.GetItemNum (PlayerData.ItemType.Score) / NiuDanMachineBoxControl.useScore;
    }

    private void ShowLoveEffect()
    {
        // int.MaxValue Yoyo loops run in practice until killed; Hide stops both by passing the
        // transform as the tween target.
        LoveSpriteTran.DOScale(new Vector3(0.8f,0.8f,0.8f),2).SetEase(Ease.Linear).SetLoops(int.MaxValue, LoopType.Yoyo);
        LoveSpriteTran.DOLocalMove(new Vector3(100,50,0),2).SetEase(Ease.Linear).SetLoops(int.MaxValue, LoopType.Yoyo);
    }

    public override void Hide ()
    {
        // A slide-in still running is stopped, so it cannot start the heart loops on a hidden screen.
        DOTween.Kill("ButtonTween");
        RightPartTran.DOLocalMove(RightPartHidePos, playTime, false).SetId("ButtonTween");
        LeftPartTran.DOLocalMove(LeftPartHidePos, playTime, false).SetId("ButtonTween");
        BottomPartTran.DOLocalMove(BottomPartHidePos, playTime, false).SetId("ButtonTween");
        // The object is deactivated in the same frame the slide-out tweens start.
        gameObject.SetActive (false);
        UIController.Instance.Hide (UIBoxType.MainInterface);
        DOTween.Kill(LoveSpriteTran);
    }

    /// <summary>
    /// 返回到主界面
    /// </summary>
    public override void Back ()
    {
        AudioManger.Instance.PlaySound (AudioManger.SoundName.CloseBtClick, 101);
        UIController.Instance.Show (UIBoxType.QuitGameBox);
    }

    public void ShowButton ()
    {
        
        // The complaint button shows only when both flags are true.
        if(SingletonBase<PlayerData>.Instance.GetPayVersionEnable() && SingletonBase<PlayerData>.Instance.IsLiBaoType())
        {
            TelephoneBtn.SetActive(true);
        }
        else
        {
            TelephoneBtn.SetActive(false);
        }

        // Snapping to the hidden offsets first makes each slide-in start off-screen wherever a
        // previous tween left the groups.
        RightPartTran.localPosition = RightPartHidePos;
        LeftPartTran.localPosition = LeftPartHidePos;
        BottomPartTran.localPosition = BottomPartHidePos;
        // Resets the heart to its loop start, so it swings between (140,70) at scale 1 and
        // (100,50) at scale 0.8.
        LoveSpriteTran.localPosition = new Vector3( 140, 70, 0);
        LoveSpriteTran.localScale = Vector3.one;
        RightPartTran.DOLocalMove(Vector3.zero, playTime, false).SetEase(Ease.OutElastic).SetId("ButtonTween");
        LeftPartTran.DOLocalMove(Vector3.zero, playTime, false).SetEase(Ease.OutElastic).SetId("ButtonTween");
        // Only the bottom group's tween starts the heart effect, and the three tweens share the
        // same duration.
        BottomPartTran.DOLocalMove(Vector3.zero, playTime, false).SetEase(Ease.OutElastic).SetId("ButtonTween").OnComplete(ShowLoveEffect);
        ShowTotalConverCount ();
        TotalTurnNum = SingletonBase<PlayerData>.Instance.GetItemNum (PlayerData.ItemType.Score) / NiuDanMachineBoxControl.useScore;
        // Random.Range with int arguments excludes the upper bound, so voiceIndex is 1 to 7 and the
        // sound id is 101, 201 ... 701.
        int voiceIndex = UnityEngine.Random.Range(1,8);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.StartGame, voiceIndex*100 + 1);
        // Invoke looks up these private methods by name, so renaming either method stops the
        // delayed call without a compile error.
        Invoke ("DelayPlayBGMusic", 4.9f);
        Invoke ("PopupChangWanGift", 0.3f);
    }

    private void DelayPlayBGMusic ()
    {
        AudioManger.Instance.PlayMusic (AudioManger.MusicName.UIBackground);
    }

    /// <summary>
    /// 弹出畅玩礼包
    /// </summary>
    private void PopupChangWanGift ()
    {
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable () && SingletonBase<PayJsonData>.Instance.GetIsActivedState (PayJsonType.ChangwanGift)) {
            // Players below the configured level return before the counter is incremented, so
            // their entries are not counted.
            if (SingletonBase<PlayerData>.Instance.GetCurrentChallengeLevel () < SingletonBase<PayJsonData>.Instance.GetAfterLevel (PayJsonType.ChangwanGift))
                return;
            PayVersionController.enterCounterForChanwanGift++;
            // The counter is compared for equality and is not reset here. With an enter count of
            // 3, only the third counted entry opens the popup.
            if (PayVersionController.enterCounterForChanwanGift == SingletonBase<PayJsonData>.Instance.GetEnterCount (PayJsonType.ChangwanGift)) {
                // In this mode the popup is skipped if the gift with the configured ID is already
                // owned. In any other mode it always opens.
                if (SingletonBase<PlayerData>.Instance.IsShenHeType ()) {
                    //已购买不弹
                    if (SingletonBase<PlayerData>.Instance.CheckHasGetedChangWanGift (SingletonBase<PayJsonData>.Instance.GetGiftID (PayJsonType.ChangwanGift))) {
                    } else {              
                        GiftBox.Instance.Show (GiftType.HappyPlayGift, null);
                    }
                } else {              
                    GiftBox.Instance.Show (GiftType.HappyPlayGift, null);
                }
            }
        }
    }

    /// <summary>
    /// 返回键点击回调
    /// </summary>
    private void BackBtOnClick ()
    {
        AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, 101);
        UIController.Instance.Show (UIBoxType.QuitGameBox);
    }

    /// <summary>
    /// 设置按钮点击回调
    /// </summary>
    private void SettingBtOnClick ()
    {
        AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, 101);
        UIController.Instance.Show (UIBoxType.SettingBox);
    }

    /// <summary>
    /// 开始游戏回调
    /// </summary>
    private void StartGameOnClick ()
    {
        AudioManger.Instance.StopSound (AudioManger.SoundName.StartGame, 101);
        AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, 101);
        // Starts the background music now if nothing is playing, without waiting for the delayed
        // call.
        if (AudioManger.Instance.GetCurrentMusic () == null) {
            AudioManger.Instance.PlayMusic (AudioManger.MusicName.UIBackground);
        }
        // This box is hidden before the mode box opens.
        Hide ();
        UIController.Instance.Show (UIBoxType.ModelBox);
    }
        
    /// <summary>
    /// 转化中心的点击
    /// </summary>
    private void ConversionCenterOnClick ()
    {
        AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, 101);
        UIController.Instance.Show (UIBoxType.ConversionCenterBox);
    }

    /// <summary>
    /// 显示可领取数量
    /// </summary>
    public void ShowTotalConverCount ()
    {
        // Reads ConversionCenterControl.Instance, so that box must already be initialized before
        // this screen is shown.
        int count = ConversionCenterControl.Instance.TotalConverNum;
        if (count > 0) {
            // The badge's parent holds the number and its backing, and it is hidden whenever the
            // count is zero or negative.
            TotalConverCount.transform.parent.gameObject.SetActive (true);
            TotalConverCount.text = count.ToString ();
        } else {
            TotalConverCount.transform.parent.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// 显示当前的转数量
    /// </summary>
    /// <param name="turnNum">Turn number.</param>
    public void ShowTotalTurnCount (int turnNum)
    {
        // Works like the conversion badge: a positive value shows its text, and any other value
        // hides the parent.
        if (turnNum > 0) {
            TotalTurnCount.transform.parent.gameObject.SetActive (true);
            TotalTurnCount.text = turnNum.ToString ();
        } else {
            TotalTurnCount.transform.parent.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// 投诉按钮点击
    /// </summary>
    private void TelephoneBtOnClick()
    {
        AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, 101);
        //显示投诉界面
        UIController.Instance.Show (UIBoxType.ComplainBox);
    }

    // 新活动点击回调
    private void NewActivityBtOnClick()
    {
        AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, 101);
        UIController.Instance.Show (UIBoxType.ActivityNoticeBox);
    }

    /// <summary>
    /// 转盘按钮点击回调
    /// </summary>
    private void TurnplateBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        UIController.Instance.Show(UIBoxType.NiuDanBox);
    }
}
