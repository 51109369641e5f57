/*
 * Pay-to-open dialog for the current level gate. Init takes the star totals from
 * DuplicateBoxManage.Instance, derives the star shortfall, prices it in coins and jewels, and
 * finds the first level lacking three stars. Coin and jewel clicks store lockType and lockCount,
 * which SetPlayerData then deducts before hiding and calling DuplicateBoxManage.LockLevel. The
 * star button either sends the player to that level or unlocks directly when no stars are missing.
 */
using UnityEngine;
using DG.Tweening;

public class LockLevelBox : UIBoxBase
{
    public static LockLevelBox Instance;

    public EasyFontTextMesh StarCountText;
    public EasyFontTextMesh CoinCountText;
    public EasyFontTextMesh JewelCountText;
    public EasyFontTextMesh LockButtonText;

    float playTime = 0.4f;
    Vector3 hidePos = new Vector3(1000, 0, 0);

    int levelId;
    int coinCount, jewelCount;
    int needStarCount;
    int curLockIndex;

    int lockCount;
    PlayerData.ItemType lockType;

    public override void Init()
    {
        Instance = this;

        int curStarCount = DuplicateBoxManage.Instance.curStarCount;
        int lockStarCount = DuplicateBoxManage.Instance.lockStarCount;
        StarCountText.text = curStarCount + "/" + lockStarCount;

        // Example: 20 of 30 stars leaves 10 missing, which costs 5000 coins after the cap and 20
        // jewels. With 4 missing, the price is 2000 coins and 8 jewels. Enough stars make both
        // prices 0.
        needStarCount = lockStarCount - curStarCount;

        if(needStarCount > 0){
            LockButtonText.text = "立即前往";
        }else{
            LockButtonText.text = "直接解锁";
            needStarCount = 0;
        }

        coinCount = 500 * needStarCount;
        if(coinCount > 5000){
            coinCount = 5000;
        }
        CoinCountText.text = "" + coinCount;

        jewelCount = 2 * needStarCount;
        JewelCountText.text = "" + jewelCount;

        // levelId is a 0-based index into duplicateItemList. If every entry has three stars, it
        // keeps its previous value, which is 0 the first time.
        int[] LevelStarState = SingletonBase<PlayerData>.Instance.GetLevelStarState();
        for (int i = 0; i < LevelStarState.Length; i++){
            if(LevelStarState[i] < 3){
                levelId = i;
                break;
            }
        }
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        // A hide still sliding out is stopped, so its callback cannot deactivate the box.
        transform.DOKill();
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.LockLevelBox,0.0f,0.5f);

        transform.localPosition = hidePos;
        if(QualitySetting.IsHighQuality){
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        }else{
            transform.DOLocalMove(Vector3.zero, playTime);
        }
    }

    public override void Hide()
    {
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.LockLevelBox,0.0f);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIController.Instance.Hide(UIBoxType.LockLevelBox);
        // The background and event layer are restored at once, while the box slides out to the
        // left and HideCallBack deactivates it when the tween finishes.
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    void CloseBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
    }

    void StarBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // With stars still missing, the box closes and the chosen level's item is clicked, so that
        // item's own strength check still applies.
        if(needStarCount > 0){
            Hide();
            DuplicateBoxManage.Instance.duplicateItemList[levelId].OnClick();
        }else{
            SetPlayerData();
        }
    }

    void CoinBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        lockCount = coinCount;
        lockType = PlayerData.ItemType.Coin;
        // When the player cannot afford the price, the gift box receives GiftBoxCallBack, through
        // which it can finish the unlock via SetPlayerData.
        if(lockCount > SingletonBase<PlayerData>.Instance.GetItemNum(lockType)){
            GiftBox.Instance.Show(GiftType.CoinGift, GiftBoxCallBack);
        }else{
            SetPlayerData();
        }
    }

    void JewelBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        lockCount = jewelCount;
        lockType = PlayerData.ItemType.Jewel;
        if(lockCount > SingletonBase<PlayerData>.Instance.GetItemNum(lockType)){
            GiftBox.Instance.Show(GiftType.JewelGift, GiftBoxCallBack);
        }else{
            SetPlayerData();
        }
    }

    void GiftBoxCallBack()
    {
        SetPlayerData();
    }

    void SetPlayerData()
    {
        // The price is deducted before the box hides and before LockLevel opens the gate on the
        // map.
        SingletonBase<PlayerData>.Instance.ReduceItemNum(lockType, lockCount);
        Hide();
        DuplicateBoxManage.Instance.LockLevel();
    }
}
