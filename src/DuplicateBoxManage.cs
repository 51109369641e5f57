/*
 * Builds and runs the level-select box. Init sizes the scroll area, spawns one DuplicateItem per
 * level in a three-column zigzag, and lays a LockLevelItem cloud over the level that follows each
 * gate whose lock state reads true. Show slides the box in, puts the selected model's icon on the
 * current level, scrolls toward it, credits strength earned since the saved recovery stamp, and
 * starts a once-per-second countdown that keeps adding strength up to maxStrength. PlayerData
 * holds the shared state: star states, gate lock states, strength count and the recovery tick
 * stamp are all read from it and written back to it. LockLevelBox calls LockLevel after a gate is
 * paid for, and the button handlers either open other boxes or spend strength and load the play
 * scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class DuplicateBoxManage : UIBoxBase
{
    /// <summary>
    /// Set in Init. LockLevelBox reads curStarCount, lockStarCount and duplicateItemList through it
    /// and calls LockLevel, so this box must be initialised before LockLevelBox.Init runs.
    /// </summary>
    public static DuplicateBoxManage Instance;

    public CloudEffect cloudEffect;

    public tk2dUIScrollableArea scrollArea;
    public Transform itemParent;

    public EasyFontTextMesh strengthCountText;
    public EasyFontTextMesh starCountText;
    public EasyFontTextMesh doubleCoinText;

    public Transform BuildingLightTran;
    public Transform LevelPlatformTran;
    public Transform BuildingTran;

    /// <summary>
    /// itemLength is the vertical step between rows of three items, and twice it is the visible
    /// scroll length. firstY is an extra offset added to the content length and to every item's y.
    /// </summary>
    int itemLength = 220;
    int firstY = 40;

    /// <summary>
    /// Slide-in duration. Hide lowers it to 0.3, so every Show after the first Hide slides in
    /// faster.
    /// </summary>
    float playTime = 0.4f;
    Vector3 hidePos = new Vector3(1000, 0, 0);

    Object duplicateItemPrefab;
    /// <summary>
    /// itemCount is the number of level rows in LevelData, and lockCount is the number of gate rows
    /// in LockLevelData.
    /// </summary>
    int itemCount,lockCount;
    int currenChallengeLevel;

    int modelId;

    Transform duplicateItemTran;
    DuplicateItem duplicateItemData;
    /// <summary>
    /// Index i holds level i+1. LockLevelBox indexes this list directly with a 0-based level index.
    /// </summary>
    [HideInInspector]
    public List<DuplicateItem> duplicateItemList;

    Object lockLevelItemPrefab;
    Transform lockLevelItemTran;
    LockLevelItem lockLevelItemData;
    /// <summary>
    /// Holds only gates whose lock state was true at Init, in gate order. Element 0 is therefore
    /// the same gate that SetCurLockIndex picks.
    /// </summary>
    List<LockLevelItem> lockLevelItemList;

    int curStrengthCount;
    int maxStrength = 10;
    /// <summary>
    /// Stars needed to open the current gate, or every star of every level when no gate is left.
    /// SetStarText recomputes it.
    /// </summary>
    [HideInInspector]
    public int lockStarCount;
    [HideInInspector]
    public int curStarCount;
    /// <summary>
    /// Index of the first gate whose lock state is true, or -1 when there is none.
    /// </summary>
    [HideInInspector]
    public int curLockIndex;

    /// <summary>
    /// intRecoverCountDown is the number of seconds until the next point is added. Each
    /// recoveInterval of 1800 seconds, which is 30 minutes, grants addStrength points.
    /// </summary>
    int intRecoverCountDown;
    int addStrength = 1;
    int recoveInterval = 1800;

    int selectedLevel;

    public override void Init()
    {
        Instance = this;
        currenChallengeLevel = SingletonBase<PlayerData>.Instance.GetCurrentChallengeLevel();
        itemCount = LevelData.Instance.GetDataRow();
        lockCount = LockLevelData.Instance.GetDataRow();

        // Full rows count itemLength each, and leftover items add a third of a row each. Example:
        // 50 levels gives 220*16 + 73.33*2 + 40 ≈ 3706.7.
        scrollArea.VisibleAreaLength = itemLength * 2;
        scrollArea.ContentLength = itemLength * (itemCount / 3) + (itemLength/3.0f) * (itemCount % 3) + firstY;

        // This equals the y that InitDuplicateItem gives row 0, so the building and platform
        // backdrops line up with the first row of items.
        float y = itemLength - scrollArea.ContentLength + firstY;
        BuildingLightTran.localPosition = new Vector3(30, y, 0);
        LevelPlatformTran.localPosition = new Vector3(0, y, 0);
        BuildingTran.localPosition = new Vector3(0, y, 0);

        // The order matters. InitLockLevelItem reads positions from duplicateItemList, and
        // SetStarText needs the curLockIndex that SetCurLockIndex sets.
        InitDuplicateItem();
        InitLockLevelItem();
        SetCurLockIndex();
        SetStarText();
        SetDoubleCoinText();

        // -1 means no recovery stamp has been saved yet. Seeding it with the current time makes
        // the first Show count recovery from this moment.
        if (SingletonBase<PlayerData>.Instance.GetStrengthRecoverLT() == -1){
            SingletonBase<PlayerData>.Instance.SetStrengthRecoverLT(System.DateTime.Now.Ticks);
        }
    }

    /// <summary>
    /// Levels that have an entry in the saved star states get their stars and are unlocked. Later
    /// levels start locked with zero stars.
    /// </summary>
    void InitDuplicateItem()
    {
        duplicateItemPrefab = Resources.Load("UIScene/DuplicateItem");
        duplicateItemList = new List<DuplicateItem>();
        int[] levelStarState = SingletonBase<PlayerData>.Instance.GetLevelStarState();

        for (int i = 0; i < itemCount; i++)
        {
            duplicateItemTran = (Instantiate(duplicateItemPrefab) as GameObject).transform;
            duplicateItemTran.name = "DuplicateItem" + i;
            duplicateItemTran.parent = itemParent;

            // Each group of three shares a row, and the row rises by itemLength with each group.
            float y = (i/3+1) * itemLength - scrollArea.ContentLength + firstY;

            // The three columns form a zigzag. Column 0 sits at x 152, column 1 at x 0 and 40
            // higher, and column 2 at x -152 and 115 higher. Example: i=4 is in row 1, column 1,
            // so x is 0 and y is 440 - ContentLength + 40 + 40.
            switch (i%3){
            case 0:
                duplicateItemTran.localPosition = new Vector3(152,y,0);
                break;
            case 1:
                duplicateItemTran.localPosition = new Vector3(0, y+40, 0);
                break;
            case 2:
                duplicateItemTran.localPosition = new Vector3(-152, y+115, 0);
                break;
            }

            duplicateItemData = duplicateItemTran.GetComponent<DuplicateItem>();
            duplicateItemList.Add(duplicateItemData);
            if (i < levelStarState.Length) {
                duplicateItemData.Init(this, i + 1, levelStarState[i]);
                duplicateItemData.SetLockData(false);
            } else {
                duplicateItemData.Init(this, i + 1, 0);
                duplicateItemData.SetLockData(true);
            }
            
        }
    }

    /// <summary>
    /// GetLevel returns a 1-based level number, so afterLevel-1 indexes that level's item, and the
    /// cloud is placed over it. lockStarCount is reset here but recomputed later in SetStarText.
    /// </summary>
    void InitLockLevelItem()
    {
        lockLevelItemPrefab = Resources.Load("UIScene/LockLevelItem");
        lockLevelItemList = new List<LockLevelItem>();

        lockStarCount = 0;
        for (int i = 0; i < lockCount; i++) {
            int afterLevel = LockLevelData.Instance.GetLevel(i+1);
            if(SingletonBase<PlayerData>.Instance.GetLockLevelState(i)){
                lockLevelItemTran = (Instantiate(lockLevelItemPrefab) as GameObject).transform;
                lockLevelItemTran.name = "LockLevelItem" + i;
                lockLevelItemTran.parent = itemParent;
                lockLevelItemData = lockLevelItemTran.GetComponent<LockLevelItem>();
                lockLevelItemList.Add(lockLevelItemData);
                lockLevelItemData.SetCloud(duplicateItemList[afterLevel - 1].transform);
                lockLevelItemData.SetIndex(i);
            }
        }
    }

    /// <summary>
    /// True only when the level right after the current challenge level is the afterLevel of a gate
    /// whose lock state is true. Example: a gate with afterLevel 13 blocks a player whose current
    /// level is 12.
    /// </summary>
    bool IsLockState()
    {
        bool isLocked = false;
        for (int i = 0,length = LockLevelData.Instance.GetDataRow(); i < length; i++) {
            int afterLevel = LockLevelData.Instance.GetLevel(i + 1);
            if(currenChallengeLevel == (afterLevel - 1)){
                if(SingletonBase<PlayerData>.Instance.GetLockLevelState(i)){
                    isLocked = true;
                    break;
                }
            }
        }
        return isLocked;
    }

    public void SetDoubleCoinText()
    {
        // A stored value of 0 selects the first label. Any other value selects the second, while
        // DoubleCoinBtnOnclick treats exactly 1 as owned.
        if(SingletonBase<PlayerData>.Instance.GetForeverMultipleCoin() == 0){
            doubleCoinText.text = "未激活";
        }else{
            doubleCoinText.text = "已激活";
        }
    }

    void SetCurLockIndex()
    {
        curLockIndex = -1;
        for (int i = 0; i < lockCount; i++) {
            if (SingletonBase<PlayerData>.Instance.GetLockLevelState(i)) {
                curLockIndex = i;
                break;
            }
        }
    }

    void SetStarText()
    {
        curStarCount = SingletonBase<PlayerData>.Instance.GetLevelStarCount();

        // With no gate left, the target becomes three stars per level. For example, 50 levels
        // gives 150.
        if(curLockIndex == -1){
            lockStarCount = itemCount * 3;
        }else{
            lockStarCount = LockLevelData.Instance.GetStarCount(curLockIndex + 1);
        }
        starCountText.text = curStarCount + "/" + lockStarCount;
    }

    void ShowDoubleCoinBox()
    {
        UIController.Instance.Show(UIBoxType.DoubleCoinBox);
    }

    void OnEnable()
    {
        // Strength is read fresh each time the box is activated. The subscription is removed again
        // in OnDisable, so a hidden box gets no change events.
        curStrengthCount = SingletonBase<PlayerData>.Instance.GetItemNum(PlayerData.ItemType.Strength);
        strengthCountText.text = "x" + curStrengthCount;
        SingletonBase<PlayerData>.Instance.StrengthChangeEvent += ChangStrength;
    }

    void OnDisable()
    {
        SingletonBase<PlayerData>.Instance.StrengthChangeEvent -= ChangStrength;
    }

    void ChangStrength(int num)
    {
        // The tween starts from the number currently shown on the label, the text after the 'x',
        // so a change that arrives mid-animation continues from what the player sees. The label
        // then counts to num over one second.
        curStrengthCount = int.Parse(strengthCountText.text.Split('x')[1]);
        if(curStrengthCount == num){
            return;
        }
        DOTween.To(() => curStrengthCount, x => curStrengthCount = x, num, 1).
            OnUpdate(ChangeStrengthEffect);
    }

    void ChangeStrengthEffect()
    {
        strengthCountText.text = "x" + curStrengthCount;
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();

        UIController.Instance.Show(UIBoxType.ModelBox);
    }

    /// <summary>
    /// The box is deactivated at once, with no slide-out. Deactivating also stops its coroutines,
    /// including the recovery countdown, which Show starts again.
    /// </summary>
    public override void Hide()
    {
        playTime = 0.3f;
        gameObject.SetActive(false);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.DuplicateBox, 0.0f);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIController.Instance.Hide(UIBoxType.DuplicateBox);
    }

    /// <summary>
    /// Called after a gate has been paid for. The level after the current one is unlocked and
    /// selected, and the first remaining gate's clouds are opened.
    /// </summary>
    public void LockLevel()
    {
        selectedLevel = currenChallengeLevel + 1;
        SingletonBase<PlayerData>.Instance.SetLockLevelState(curLockIndex);
        duplicateItemList[selectedLevel - 1].SetLockData(false);
        lockLevelItemList[0].HideLock();
        StartCoroutine("ChangeToNextLevel");
    }

    /// <summary>
    /// The one-second wait covers HideLock's half-second delay. The icon then leaves the previous
    /// level, which is the current challenge level, and half a second later appears on the new one.
    /// </summary>
    IEnumerator ChangeToNextLevel()
    {
        yield return new WaitForSeconds(1.0f);
        duplicateItemList[selectedLevel - 2].SetPlayerIcon(false);
        yield return new WaitForSeconds(0.5f);
        duplicateItemList[selectedLevel - 1].SetPlayerIcon(true);
    }

    public override void Show()
    {
        // The box is moved off-screen before it is activated, so the slide always starts from the
        // right.
        transform.localPosition = hidePos;
        itemParent.localPosition = new Vector3(0, 0, 0.3f);
        gameObject.SetActive(true);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.DuplicateBox,0.0f,0.5f);
        if(QualitySetting.IsHighQuality){
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        }else{
            transform.DOLocalMove(Vector3.zero, playTime);
        }
        
        modelId = SingletonBase<PlayerData>.Instance.GetSelectedModel();
        string iconSprite = ModelData.Instance.GetPlayerIcon(modelId);
        for (int i = 0; i < itemCount; i++) {
            duplicateItemList[i].SetPlayerIconSprite(iconSprite);
        }

        // If a gate blocks the way, the player stays on the current level and the gate's lock
        // button is shown. Otherwise the next level is unlocked and becomes the selected one.
        if (IsLockState()) {
            selectedLevel = currenChallengeLevel;
            lockLevelItemList[0].ShowLock();
        } else {
            selectedLevel = currenChallengeLevel + 1;
            duplicateItemList[selectedLevel - 1].SetLockData(false);
        }

        duplicateItemList[selectedLevel - 1].SetPlayerIcon(true);

        // Levels 1 to 3 pin the value at 1, and level 48 and above pin it at 0. Between those it
        // falls linearly, for example level 10 gives 1 - 7/47 ≈ 0.851 and level 30 gives 1 - 29/47
        // ≈ 0.383.
        if (selectedLevel < 4) {
            scrollArea.Value = 1.0f;
        } else if (selectedLevel < 26) {
            scrollArea.Value = 1 - (selectedLevel - 3) / (47.0f);
        } else if (selectedLevel < 48) {
            scrollArea.Value = 1 - (selectedLevel - 1) / (47.0f);
        } else {
            scrollArea.Value = 0;
        }

        // DateTime ticks are 100 ns each, so 10,000,000 ticks make one second.
        long elapsedSeconds = SystemTicksToSecond(System.DateTime.Now.Ticks - SingletonBase<PlayerData>.Instance.GetStrengthRecoverLT());

        // Example: 4000 seconds away gives 2 points with 400 seconds left over. Strength 5 becomes
        // 7, the stamp is moved 400 seconds back so the partial progress is kept, and the
        // countdown becomes 1400. Totals above maxStrength are clamped, and the stamp is reset
        // even when strength is already full. Exactly 1800 seconds takes the else branch with a
        // countdown of 0, so the first coroutine tick adds the point.
        if(elapsedSeconds > recoveInterval){
            long strengthCount = elapsedSeconds / recoveInterval;
            int leftoverSeconds = (int)(elapsedSeconds % recoveInterval);
            if(curStrengthCount < maxStrength){
                if(curStrengthCount + strengthCount*addStrength > maxStrength){
                    SingletonBase<PlayerData>.Instance.SetItemNum(PlayerData.ItemType.Strength, maxStrength);
                }else{
                    SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Strength, (int)(strengthCount*addStrength));
                }
            }
            long newTicks = System.DateTime.Now.Ticks - SystemSecondToTicks(leftoverSeconds);
            SingletonBase<PlayerData>.Instance.SetStrengthRecoverLT(newTicks);
            intRecoverCountDown = recoveInterval - leftoverSeconds;
        }else{
            intRecoverCountDown = recoveInterval - (int)elapsedSeconds;
        }
        
        // Each Show starts a fresh countdown. The earlier one was stopped when Hide deactivated
        // the object.
        StartCoroutine(StrengthRecoverCountDown());
        cloudEffect.IsShow = true;

        // The popups wait 0.3 seconds after Show.
        Invoke("PopupRelevantBox", 0.3f);
    }

    /// <summary>
    /// In the pay version, the double-coin offer takes precedence, and the level info box opens
    /// only if that offer did not.
    /// </summary>
    void PopupRelevantBox()
    {
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable()) {
            if(!PopupDoubleCoinBox()){
                PopupNextLevelInfoBox();
            }
        } else {
            PopupNextLevelInfoBox();
        }
    }

    public void PopupNextLevelInfoBox()
    {
        // Nothing opens when strength is short, when the flag is cleared, or when a gate blocks
        // the way. Clearing the flag means the box opens at most once per time the flag is true.
        if(curStrengthCount < LevelData.Instance.GetUseStrength(selectedLevel)){
            return;
        }
        if(PayVersionController.isPopupNextLevelInfoBox && !IsLockState())
        {
            PayVersionController.isPopupNextLevelInfoBox = false;
            LevelInfoBoxControl.Instance.Show(selectedLevel);
        }
    } 

    /// <summary>
    /// Entries are counted only once the current level reaches afterLevel, and every everyCount-th
    /// counted entry opens the offer if the bonus is not owned. For example, with everyCount 3 the
    /// offer opens on entries 3, 6 and 9. everyCount must be nonzero for the modulo.
    /// </summary>
    bool PopupDoubleCoinBox()
    {
        if(SingletonBase<PayJsonData>.Instance.GetAutoPopup(PayJsonType.DoubleCoin)){
            int afterLevel = SingletonBase<PayJsonData>.Instance.GetAfterLevel(PayJsonType.DoubleCoin);
            int everyCount = SingletonBase<PayJsonData>.Instance.GetEveryCount(PayJsonType.DoubleCoin);
            if(SingletonBase<PlayerData>.Instance.GetCurrentChallengeLevel() >= afterLevel){
                PayVersionController.enterDuplicateBoxCount++;
                if(PayVersionController.enterDuplicateBoxCount % everyCount == 0){
                    if(SingletonBase<PlayerData>.Instance.GetForeverMultipleCoin() == 0){
                        UIController.Instance.Show(UIBoxType.DoubleCoinBox);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private long SystemTicksToSecond(long tick)
    {
        return tick/10000000;
    }

    private long SystemSecondToTicks(long second)
    {
        return second*10000000;
    }

    /// <summary>
    /// Ticks once per second. When the count reaches zero, one point is added unless strength is at
    /// max, then the count restarts at the full interval and the stamp is set to now. It compares
    /// against this box's curStrengthCount field.
    /// </summary>
    IEnumerator StrengthRecoverCountDown()
    {
        while(true){
            intRecoverCountDown -- ;
            if(intRecoverCountDown <= 0){
                if(curStrengthCount < maxStrength){
                    if(curStrengthCount + addStrength > maxStrength){
                        SingletonBase<PlayerData>.Instance.SetItemNum(PlayerData.ItemType.Strength, maxStrength);
                    }else{
                        SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Strength, addStrength);
                    }
                }
                intRecoverCountDown = recoveInterval;
                SingletonBase<PlayerData>.Instance.SetStrengthRecoverLT(System.DateTime.Now.Ticks);
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Splits the countdown into zero-padded minutes and seconds. For example, 1399 gives "23:19".
    /// </summary>
    string GetFormatRecoverCountDownTime()
    {
        string curSecond;
        int second = intRecoverCountDown % 60;
        if (second < 10)
            curSecond = "0" + second;
        else
            curSecond = second + "";

        string curMinute;
        int minute = intRecoverCountDown / 60;
        if (minute < 10)
            curMinute = "0" + minute;
        else
            curMinute = minute + "";
        return curMinute + ":" + curSecond;
    }

    void AddStrengthBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        UIController.Instance.Show(UIBoxType.StrengthBox);
    }

    void DoubleCoinBtnOnclick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // A stored value of 1 means the bonus is already owned, so no box opens.
        if (SingletonBase<PlayerData>.Instance.GetForeverMultipleCoin() == 1) {
            return;
        }
        UIController.Instance.Show(UIBoxType.DoubleCoinBox);
    }

    void BackBtnOnClick()
    {
        Back();
    }

    void WuJinBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // Endless mode loads only once its unlock state is set. Otherwise the unlock box is shown.
        if(!SingletonBase<PlayerData>.Instance.GetIsUnlockWuJinState()){
            UIController.Instance.Show(UIBoxType.LockWuJinBox);
        }else{
            SingletonBase<PlayerData>.Instance.SetGameMode("WuJin");
            LoadingPage.Instance.LoadScene("PlayGameScene");
        }
        
    }

    void XunBaoBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);

        // The three skill flags are cleared before every attempt, whether or not the level ends up
        // starting.
        SingletonBase<PlayerData>.Instance.SetFullSkillSkillState(false);
        SingletonBase<PlayerData>.Instance.SetCrazyRunSkillState(false);
        SingletonBase<PlayerData>.Instance.SetRoleRelaySkillState(false);
        int useStrength = LevelData.Instance.GetUseStrength(selectedLevel);
        // When strength is short, the choice of box follows the same branching as
        // DuplicateItem.OnClick. Otherwise strength is spent before the level and mode are stored
        // and the scene loads.
        if(curStrengthCount < useStrength){
            if(SingletonBase<PlayerData>.Instance.GetPayVersionEnable()){
                if (SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.PowerGift)) {
                    GiftBox.Instance.Show(GiftType.StrengthGift, null);
                } else {
                    UIController.Instance.Show(UIBoxType.StrengthBox);
                }
            }else{
                GiftBox.Instance.Show(GiftType.StrengthGift, null);
            }

        }else{
            SingletonBase<PlayerData>.Instance.ReduceItemNum(PlayerData.ItemType.Strength, useStrength);
            SingletonBase<PlayerData>.Instance.SetSelectedLevel(selectedLevel);
            SingletonBase<PlayerData>.Instance.SetGameMode("XunBao");
            LoadingPage.Instance.LoadScene("PlayGameScene");
        }
    }
}
