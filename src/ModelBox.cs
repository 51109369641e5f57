/*
 * Runs the character selection screen. It merges the player's owned model states with one default
 * state per model id, spawns one pooled model per id, and shows only the one at modelIndex while
 * the page buttons or a horizontal drag step through them with wrap-around. A state is read as id
 * times 100 plus a part below 100, so the id is state / 100. Init must run before Show, which
 * picks the starting model, slides the panels in, starts a show/idle animation loop and may open a
 * gift box. Upgrade mode swaps in the upgrade panels and blocks paging until Back returns, and
 * PlayerData events keep the cached states current while the box is active.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

public class ModelBox : UIBoxBase
{
    /// <summary>
    /// Assigned in Init, so it is null until Init has run.
    /// </summary>
    public static ModelBox Instance;

    public Transform modelListContainer;
    public SelectPart selectPart;
    public PagePoint pagePoint;
    public EasyFontTextMesh TotalAchieveCount;

    private Transform[] modelObjs;
    private AnimatorManager[] modelAnims;
    /// <summary>
    /// The player's owned states as returned by PlayerData; it is read once in Init.
    /// </summary>
    private int[] playerModelStateIds;
    /// <summary>
    /// One state per model id in id order: index i holds id i + 1, with the player's state if that
    /// model is owned and id * 100 otherwise.
    /// </summary>
    private int[] modelAllStateIds;
    /// <summary>
    /// Index of the displayed model into modelAllStateIds, modelObjs and modelAnims; the model's id
    /// is index + 1.
    /// </summary>
    private int modelIndex;
    private int modelCount;
    public GameObject SelectPart;
    public GameObject UpgradePart;
    public Transform PlayerCameraTran;
    public GameObject OneKeyDuoDuo;
    public GameObject NewplayerGift;
    public ParticleSystem ShowModelParticle;
    public Transform TopLeftPartTran;
    public Transform TopRightPartTran;
    public Transform LeftPartTran;
    public Transform RightPartTran;
    public Transform BottomPartTran;
    public Transform UpdateTopPartTran;
    public Transform UpdateCenterPartTran;
    
    /// <summary>
    /// True while the upgrade panels are shown; paging, sliding and Back all check it.
    /// </summary>
    bool isUpgradeMode;
    /// <summary>
    /// Length in seconds of the panel slide tweens and the popup tweens.
    /// </summary>
    float playTime = 0.4f;
    /// <summary>
    /// Indices of models whose state has level 0 per IDTool; SetRandomModel refills this list on
    /// each call.
    /// </summary>
    List<int> DisableModelIndexList = new List<int>();
    /// <summary>
    /// Delay in seconds before the next show animation; PlayAnim redraws it each time.
    /// </summary>
    float randomDeltaTime = 6f;

    /// <summary>
    /// Pointer positions at press and release, compared in SlideOnUp.
    /// </summary>
    Vector3 downPos;
    Vector3 upPos;
    
    public override void Init()
    {
        Instance = this;
        isUpgradeMode = false;
        playerModelStateIds = PlayerData.Instance.GetModelState();
        modelCount = ModelData.Instance.GetUseModelDataCount();
        modelAllStateIds = new int[modelCount];
        // Equal lengths mean the player holds a state for every model, so the player gift flag is
        // set.
        if (playerModelStateIds.Length == modelAllStateIds.Length)
        {
            PlayerData.Instance.SetShowPlayerGiftState(true);
        }
        bool isFind = false;
        int id = 1;
        int index = 0;
        // For each id from 1 to modelCount, the first owned state with a matching state / 100 is
        // copied, and id * 100 is stored otherwise. For example, owned {305, 102} with modelCount
        // 3 gives [102, 200, 305]. Exactly one entry is written per id, so index ends at
        // modelCount.
        for (; id <= modelCount; id++)
        {
            isFind = false;
            for (int i = 0; i < playerModelStateIds.Length; i++)
            {
                if (playerModelStateIds[i] / 100 == id)
                {
                    modelAllStateIds[index] = playerModelStateIds[i];
                    index++;
                    isFind = true;
                    break;
                }
            }
            if (!isFind)
            {
                modelAllStateIds[index] = id * 100;
                index++;
            }
        }
        
        ShowGiftContent();
        modelObjs = new Transform[modelCount];
        modelAnims = new AnimatorManager[modelCount];
        int modelId = 0;
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["ModelPool"];
        for (int i = 0; i < modelCount; i++)
        {
            // The prefab lookup needs a nonzero part below 100, so an unowned 200 becomes 201
            // while an owned 305 is used as is.
            if (modelAllStateIds[i] % 100 != 0)
                modelId = modelAllStateIds[i];
            else
                modelId = modelAllStateIds[i] + 1;
            // A model that is not in use is skipped, which leaves its modelObjs and modelAnims
            // slots null.
            if (!ModelData.Instance.GetIsUse(modelId))
                continue;
            Transform model = pool.Spawn(ModelData.Instance.GetPrefabName(modelId));
            model.parent = modelListContainer;
            model.localPosition = new Vector3(0, 0, 0);
            model.localRotation = Quaternion.Euler(0, 0, 0);
            model.localScale = Vector3.one;
            // The model is switched on and then off so that each spawned model ends hidden;
            // InitAnim and the page buttons activate only the selected one.
            model.gameObject.SetActive(true);
            model.gameObject.SetActive(false);
            modelAnims[i] = model.GetComponent<AnimatorManager>();
            modelAnims[i].Init(false);
            modelAnims[i].Idle();
            modelObjs[i] = model;
        }
        modelIndex = 0;
        pagePoint.Init(modelCount, modelIndex, true);
    }

    /// <summary>
    /// Lays out the two gift buttons from two PlayerData flags, where a true flag hides its button.
    /// When both flags are false, both buttons show side by side at x -10 and x 85. When only one
    /// button is visible, it takes x 85.
    /// </summary>
    public void ShowGiftContent()
    {        
        var playerGiftState = PlayerData.Instance.GetShowPlayerGiftState();
        var newPlayerGiftState = PlayerData.Instance.GetNewPlayerGiftState();
        if (!playerGiftState && !newPlayerGiftState)
        {
            OneKeyDuoDuo.transform.localPosition = new Vector3(-10, 270, 0);
            NewplayerGift.transform.localPosition = new Vector3(85, 270, 0);
            OneKeyDuoDuo.SetActive(true);
            NewplayerGift.SetActive(true);
        }
        else if (!playerGiftState && newPlayerGiftState)
        {
            OneKeyDuoDuo.transform.localPosition = new Vector3(85, 270, 0);
            OneKeyDuoDuo.SetActive(true);
            NewplayerGift.SetActive(false);
        }
        else if (!newPlayerGiftState && playerGiftState)
        {
            NewplayerGift.transform.localPosition = new Vector3(85, 270, 0);
            NewplayerGift.SetActive(true);
            OneKeyDuoDuo.SetActive(false);
        }
        else
        {
            OneKeyDuoDuo.SetActive(false);
            NewplayerGift.SetActive(false);
        }
    }

    #region Animtion
    /// <summary>
    /// Picks the starting model, activates only that model, and loads its state into the select
    /// panel.
    /// </summary>
    void InitAnim()
    {
        SetRandomModel();
        for (int i = 0; i < modelCount; i++)
        {
            if (i == modelIndex)
                modelObjs[i].gameObject.SetActive(true);
            else
                modelObjs[i].gameObject.SetActive(false);
        }
        selectPart.Init(modelAllStateIds[modelIndex]);
    }

    void ResetAllPlayerAnim()
    {
        for (int i = 0; i < modelCount; i++)
        {
            modelAnims[i].Idle();
        }
    }

    /// <summary>
    /// Plays the show animation and schedules PlayAnim in 3 s. PlayAnim returns the model to idle
    /// and schedules this method again after 5 to 10 s, so the two calls alternate. Each of them
    /// cancels every pending call to either one, so restarting the loop from Show or a page change
    /// never leaves two chains running.
    /// </summary>
    void PlayModelAnim()
    {
        modelAnims[modelIndex].Show();
        CancelInvoke("PlayAnim");
        CancelInvoke("PlayModelAnim");
        Invoke("PlayAnim", 3f);
    }

    void PlayAnim()
    {
        randomDeltaTime = UnityEngine.Random.Range(5f, 10f);
        modelAnims[modelIndex].Idle();
        CancelInvoke("PlayAnim");
        CancelInvoke("PlayModelAnim");
        Invoke("PlayModelAnim", randomDeltaTime);
    }
    #endregion

    #region PublicFunc
    public override void Show()
    {
        // In this pay mode OneKeyDuoDuo is forced off; otherwise it shows while the gift flag is
        // false. When the flag is true, its visibility stays as ShowGiftContent or
        // ModelStateChangeListener left it.
        if (PlayerData.Instance.GetPayVersionEnable() && PlayerData.Instance.IsChangWanType())
        {
            OneKeyDuoDuo.SetActive(false);
        }
        else if (!PlayerData.Instance.GetShowPlayerGiftState())
        {
            OneKeyDuoDuo.SetActive(true);
        }
        gameObject.SetActive(true);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.ModelBox, 0f, 0.5f);
        transform.localPosition = Vector3.zero;
        SelectPart.SetActive(true);
        UpgradePart.SetActive(false);
        PlayerCameraTran.localPosition = new Vector3(0f, 0f, -3f);
        InitAnim();
        pagePoint.Init(modelCount, modelIndex, false);
        ShowTotalAchieveCount();
        ShowSelectPart(0.3f);
        ShowChangeModelPS();

        // The model drops from 100 units above to its place in 0.1 s, and PopupRelativeBox decides
        // on a gift popup only after it lands.
        modelObjs[modelIndex].localPosition = new Vector3(0, 100, 0);
        modelObjs[modelIndex].DOLocalMove(Vector3.zero, 0.1f).OnComplete(PopupRelativeBox);
        Invoke("PlayModelAnim", 0.3f);
    }

    /// <summary>
    /// Counts entries into this box in a static counter, but only when the pay version is on, the
    /// gift bag is active and the challenge level has reached the configured level. A popup opens
    /// only when the count exactly equals a configured entry count. For example, if
    /// NewPlayerGiftBag has count 2, the second qualifying entry opens the new player gift box,
    /// provided that gift is not yet taken. When both counts match, the new player check wins.
    /// </summary>
    private void PopupRelativeBox()
    {
        if (PlayerData.Instance.GetPayVersionEnable())
        {
            if (PlayerData.Instance.IsChangWanType() || PlayerData.Instance.IsShenHeType())
            {
                return;
            }
            if (PayJsonData.Instance.GetIsActivedState(PayJsonType.NewPlayerGiftBag))
            {
                if (PlayerData.Instance.GetCurrentChallengeLevel() < PayJsonData.Instance.GetAfterLevel(PayJsonType.NewPlayerGiftBag))
                    return;
                PayVersionController.enterModelBoxCount += 1;
                var playerGiftState = PlayerData.Instance.GetShowPlayerGiftState();
                var newPlayerGiftState = PlayerData.Instance.GetNewPlayerGiftState();
                var newPlayerGiftBag_EnterCount = PayJsonData.Instance.GetEnterCount(PayJsonType.NewPlayerGiftBag);
                var playerGift_EnterCount = PayJsonData.Instance.GetEnterCount(PayJsonType.AoteFamily);
                if (PayVersionController.enterModelBoxCount == newPlayerGiftBag_EnterCount && !newPlayerGiftState)
                {
                    NewPlayerGiftBoxOnClick();
                }
                else if (PayVersionController.enterModelBoxCount == playerGift_EnterCount && !playerGiftState)
                {
                    PlayerGiftOnClick();
                }
            }
        }
    }

    public void ShowTotalAchieveCount()
    {
        int count = AchievementBox.Instance.GetTotalAchieveCount();
        // The badge's parent object is hidden when the count is zero or less.
        if (count > 0)
        {
            TotalAchieveCount.transform.parent.gameObject.SetActive(true);
            TotalAchieveCount.text = count.ToString();
        }
        else
        {
            TotalAchieveCount.transform.parent.gameObject.SetActive(false);
        }
    }

    public override void Hide()
    {
        // Deactivating the object also triggers OnDisable, which removes the PlayerData listeners.
        gameObject.SetActive(false);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.ModelBox, 0f);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIController.Instance.Hide(UIBoxType.ModelBox);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        // In upgrade mode, Back only returns to the select panels; otherwise it leaves for the
        // main interface.
        if (isUpgradeMode)
        {
            ChangeToInfoPart();
        }
        else
        {
            Hide();
            UIController.Instance.Show(UIBoxType.MainInterface);
        }
    }

    void ShowChangeModelPS()
    {
        ShowModelParticle.Play();
    }

    /// <summary>
    /// Starts from the saved selection, so a selected state of 305 gives index 2. The first call
    /// while firstEnterGame is set keeps that index and clears the flag. Later calls switch to a
    /// random level 0 model when the challenge level is 5 or more and such a model exists. With the
    /// pay version on, this switch happens only for ShenHe or LiBao types.
    /// </summary>
    private void SetRandomModel()
    {
        DisableModelIndexList.Clear();
        for (int i = 0; i < modelCount; i++)
        {
            if (IDTool.GetLevel(modelAllStateIds[i]) == 0)
            {
                DisableModelIndexList.Add(i);
            }
        }

        modelIndex = PlayerData.Instance.GetSelectedModel() / 100 - 1;

        if(PayVersionController.firstEnterGame)
        {
            PayVersionController.firstEnterGame = false;
        }
        else if (PlayerData.Instance.GetPayVersionEnable())
        {
            if (PlayerData.Instance.IsShenHeType() || PlayerData.Instance.IsLiBaoType())
            {
                if (PlayerData.Instance.GetCurrentChallengeLevel() >= 5 && DisableModelIndexList.Count > 0)
                {
                    // The integer Random.Range excludes its upper bound, so the drawn position is
                    // always a valid list index.
                    modelIndex = DisableModelIndexList[UnityEngine.Random.Range(0, DisableModelIndexList.Count)];
                }                
            }
        }
        else
        {
            if (PlayerData.Instance.GetCurrentChallengeLevel() >= 5 && DisableModelIndexList.Count > 0)
            {
                modelIndex = DisableModelIndexList[UnityEngine.Random.Range(0, DisableModelIndexList.Count)];
            }
        }
    }



    /// <summary>
    /// Steps to the previous model, wrapping from 0 to modelCount - 1. It saves that model as
    /// selected even when its level is 0; StartGameOnClick later decides whether it can be played.
    /// </summary>
    private void LeftBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (isUpgradeMode)
        {
            return;
        }
        modelIndex--;
        if (modelIndex < 0)
        {
            modelIndex = modelCount - 1;
        }
        for (int i = 0; i < modelCount; i++)
        {
            if (i == modelIndex)
                modelObjs[i].gameObject.SetActive(true);
            else
                modelObjs[i].gameObject.SetActive(false);
        }
        selectPart.Init(modelAllStateIds[modelIndex]);
        PlayerData.Instance.SetSelectedModel(modelAllStateIds[modelIndex]);
        // All models go to idle, and the drop tween's completion restarts the show/idle loop
        // through PlayModelAnim.
        ResetAllPlayerAnim();
        ShowChangeModelPS();

        modelObjs[modelIndex].localPosition = new Vector3(0, 100, 0);
        modelObjs[modelIndex].DOLocalMove(Vector3.zero, 0.1f).OnComplete(PlayModelAnim);
        pagePoint.PrePage();
    }

    /// <summary>
    /// Mirrors LeftBtnOnClick but wraps from modelCount - 1 to 0.
    /// </summary>
    private void RightBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (isUpgradeMode)
        {
            return;
        }
        modelIndex++;
        if (modelIndex >= modelCount)
        {
            modelIndex = 0;
        }

        for (int i = 0; i < modelCount; i++)
        {
            if (i == modelIndex)
                modelObjs[i].gameObject.SetActive(true);
            else
                modelObjs[i].gameObject.SetActive(false);
        }
        selectPart.Init(modelAllStateIds[modelIndex]);
        PlayerData.Instance.SetSelectedModel(modelAllStateIds[modelIndex]);
        ResetAllPlayerAnim();

        ShowChangeModelPS();

        modelObjs[modelIndex].localPosition = new Vector3(0, 100, 0);
        modelObjs[modelIndex].DOLocalMove(Vector3.zero, 0.1f).OnComplete(PlayModelAnim);
        pagePoint.NextPage();
    }

    private void SlideOnDown()
    {
        if (isUpgradeMode)
        {
            return;
        }
        downPos = Input.mousePosition;
    }

    private void SlideOnUp()
    {
        if (isUpgradeMode)
        {
            return;
        }
        upPos = Input.mousePosition;
        // A drag of more than 30 screen pixels to the right goes to the previous model, and one of
        // more than 30 to the left goes to the next. Shorter drags do nothing.
        if (upPos.x - downPos.x > 30)
        {
            LeftBtnOnClick();
        }
        if (upPos.x - downPos.x < -30)
        {
            RightBtnOnClick();
        }
    }


    /// <summary>
    /// A level 0 model opens the wake-up box for its state and leaves this box open. Any other
    /// model is saved as selected, and the duplicate box replaces this one.
    /// </summary>
    private void StartGameOnClick()
    {
        AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterDisplay);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        if (IDTool.GetLevel(modelAllStateIds[modelIndex]) != 0)
        {
            PlayerData.Instance.SetSelectedModel(modelAllStateIds[modelIndex]);
        }
        else
        {
            PlayerWakeUpBox.Instance.InitData(modelAllStateIds[modelIndex]);
            UIController.Instance.Show(UIBoxType.PlayerWakeUpBox);
            return;
        }

        UIController.Instance.Show(UIBoxType.DuplicateBox);
        Hide();
    }

    private void AchievementOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CoinCollision);
        UIController.Instance.Show(UIBoxType.AchievementBox);
    }

    private void PlayerGiftOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.AoteJiazhuBox);
    }

    private void NewPlayerGiftBoxOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GiftBox.Instance.Show(GiftType.NewPlayerGift);
    }

    public void ChangeToUpgradePart()
    {
        HideSelectPart(0);
        ShowUpgradePart(playTime);

        AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterDisplay);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.UpdateUI);
        PayVersionSetting();
    }

    /// <summary>
    /// Applies only with the pay version on, the LiBao type and a challenge level of 3 or more.
    /// Each entry into the upgrade panel then increments a static counter. On odd counts (1st, 3rd,
    /// and so on), a selected model below its max level triggers the full level purchase as if it
    /// had been clicked.
    /// </summary>
    void PayVersionSetting()
    {
        if (PlayerData.Instance.GetPayVersionEnable() && PlayerData.Instance.IsLiBaoType())
        {
            if (PlayerData.Instance.GetCurrentChallengeLevel() < 3)
                return;
            PayVersionController.enterGameModelUpdateBoxCount += 1;
            if (PayVersionController.enterGameModelUpdateBoxCount % 2 == 1)
            {
                var selectedModelState = PlayerData.Instance.GetSelectedModel();
                var maxLevel = ModelData.Instance.GetMaxLevel(selectedModelState);
                if (IDTool.GetLevel(selectedModelState) < maxLevel)
                {
                    UpgradePart.GetComponent<UpgradePart>().UpgradeToFullLevelOnClick();
                }
            }        
        }
    }

    public void ChangeToInfoPart()
    {
        HideUpgradePart(0);
        ShowSelectPart(0.3f);
    }

    /// <summary>
    /// Clears upgrade mode, places the five select panels 400 units off either side and 1000 units
    /// below, and springs them back to zero over playTime.
    /// </summary>
    void ShowSelectPart(float showTime)
    {
        isUpgradeMode = false;
        SelectPart.SetActive(true);
        PlayerCameraTran.localPosition = new Vector3(0f, 0f, -3f);
        TopRightPartTran.localPosition = new Vector3(400, 0, 0);
        RightPartTran.localPosition = new Vector3(400, 0, 0);
        TopLeftPartTran.localPosition = new Vector3(-400, 0, 0);
        LeftPartTran.localPosition = new Vector3(-400, 0, 0);
        BottomPartTran.localPosition = new Vector3(0, -1000, 0);
        TopRightPartTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        RightPartTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        TopLeftPartTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        LeftPartTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        BottomPartTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
    }

    /// <summary>
    /// The panels slide out over playTime, but SelectPart is deactivated after showTime seconds,
    /// independent of the tween's length.
    /// </summary>
    void HideSelectPart(float showTime)
    {
        TopRightPartTran.DOLocalMove(new Vector3(400, 0, 0), playTime).SetEase(Ease.OutElastic);
        RightPartTran.DOLocalMove(new Vector3(400, 0, 0), playTime).SetEase(Ease.OutElastic);
        TopLeftPartTran.DOLocalMove(new Vector3(-400, 0, 0), playTime).SetEase(Ease.OutElastic);
        LeftPartTran.DOLocalMove(new Vector3(-400, 0, 0), playTime).SetEase(Ease.OutElastic);
        BottomPartTran.DOLocalMove(new Vector3(0, -1000, 0), playTime).SetEase(Ease.OutElastic);
        Invoke("HideSelectPartCallBack", showTime);
    }

    void HideSelectPartCallBack()
    {
        SelectPart.SetActive(false);
    }

    /// <summary>
    /// Sets upgrade mode, moves the camera to (0.22, -0.16, -3), and slides the upgrade panels in
    /// from the sides and the bottom panel up.
    /// </summary>
    void ShowUpgradePart(float showTime)
    {
        isUpgradeMode = true;
        UpgradePart.SetActive(true);
        PlayerCameraTran.localPosition = new Vector3(0.22f, -0.16f, -3f);
        UpdateTopPartTran.localPosition = new Vector3(-400, 120, 0);
        UpdateCenterPartTran.localPosition = new Vector3(400, -180, 0);
        BottomPartTran.localPosition = new Vector3(0, -1000, 0);
        UpdateTopPartTran.DOLocalMove(new Vector3(0, 120, 0), playTime).SetEase(Ease.OutElastic);
        UpdateCenterPartTran.DOLocalMove(new Vector3(0, -180, 0), playTime).SetEase(Ease.OutElastic);
        BottomPartTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
    }

    /// <summary>
    /// The top and center panels tween over showTime and the bottom panel over playTime.
    /// UpgradePart is deactivated after showTime.
    /// </summary>
    void HideUpgradePart(float showTime)
    {
        UpdateTopPartTran.DOLocalMove(new Vector3(-400, 120, 0), showTime).SetEase(Ease.OutElastic);
        UpdateCenterPartTran.DOLocalMove(new Vector3(400, -180, 0), showTime).SetEase(Ease.OutElastic);
        BottomPartTran.DOLocalMove(new Vector3(0, -1000, 0), playTime).SetEase(Ease.OutElastic);
        Invoke("HideUpgradePartCallBack", showTime);
    }

    void HideUpgradePartCallBack()
    {
        UpgradePart.SetActive(false);
    }
    #endregion

    #region UpdatePart
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means state change events reach this box
    /// only while it is active.
    /// </summary>
    void OnEnable()
    {
        PlayerData.Instance.UpdateModelChangeEvent += UpgradeModel;
        PlayerData.Instance.UpdateModelChangeEvent += ModelStateChangeListener;
    }
    
    void OnDisable()
    {
        PlayerData.Instance.UpdateModelChangeEvent -= UpgradeModel;
        PlayerData.Instance.UpdateModelChangeEvent -= ModelStateChangeListener;
    }

    /// <summary>
    /// Replaces the cached state that has the same id as the incoming state, so 302 becomes 303,
    /// for example. The panels are refreshed only when that id is on display; a change to any other
    /// model updates the cache alone.
    /// </summary>
    public void UpgradeModel(int modelId)
    {
        for (int i = 0; i < modelAllStateIds.Length; i++)
        {
            if(modelAllStateIds[i] / 100 == modelId / 100)
            {
                modelAllStateIds[i] = modelId;
                break;
            }
        }
        if (modelAllStateIds[modelIndex] / 100 != modelId / 100)
        {
            return;
        }
        selectPart.Init(modelId);
        UpgradePart.GetComponent<UpgradePart>().Init(modelId);
    }
    #endregion

    void BackOnClick()
    {
        AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterDisplay);
        AudioManger.Instance.StopMusic();
        Back();
    }

    public int getModelIndex()
    {
        return this.modelIndex;
    }
    /// <summary>
    /// Rereads the player's states and checks whether ids 1 to 5 are all owned, with duplicates
    /// collapsing in the set. If they are, OneKeyDuoDuo hides and the player gift flag is set. With
    /// fewer than five states it returns at once, because five ids cannot then be covered.
    /// </summary>
    public void ModelStateChangeListener(int modelId)
    {
        bool ownsAllGiftModels = true;
        int giftModelCount = 5;
        int[] playerModelState = PlayerData.Instance.GetModelState();
        if (playerModelState.Length < giftModelCount)
        {
            return;
        }

        HashSet<int> modelKeys = new HashSet<int>();
        for (int i = 0; i < playerModelState.Length; i++)
        {
            modelKeys.Add(playerModelState[i] / 100);
        }
        HashSet<int> giftModelKeys = new HashSet<int>();
        for (int i = 1; i <= giftModelCount; i++)
        {
            giftModelKeys.Add(i);
        }
        ownsAllGiftModels = giftModelKeys.IsSubsetOf(modelKeys);
        if (ownsAllGiftModels)
        {
            OneKeyDuoDuo.SetActive(false);
            PlayerData.Instance.SetShowPlayerGiftState(true);
        }
    }
}
