/*
 * Slides an unlock dialog down from 1000 units above, raising the event layer and black background
 * and pointing the back-key state at itself. Hide reverses each of these and deactivates the
 * object only after the slide-out ends. Show saves the current event layer so Hide can restore it,
 * so Show must come first.
 */
using UnityEngine;
using DG.Tweening;

public class UnLockWuJinBox : MonoBehaviour
{
    [HideInInspector]
    public static UnLockWuJinBox Instance;

    GameEventLayer preGameEventLayer;

    Vector3 hidePos = new Vector3(0, 1000, 0);
    float playTime = 0.4f;

	public void Init ()
    {
        Instance = this;
    }

    public void Show()
    {
        transform.localPosition = hidePos;
        gameObject.SetActive(true);
        preGameEventLayer = MonoSingletonBase<GameEventLayerController>.Instance.curGameEventLayer;
        GameBackClickManage.Instance.CurType = GameDialogType.UnLockWuJinBox;
        GameBackClickManage.Instance.PreType = GameDialogType.GameScoreBox;
        BlackBGController.Instance.ShowBlackBG(GameDialogType.UnLockWuJinBox, 0);
        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.SecondDialog);

        // Stops any running slide on this transform so the new tween doesn't fight a half-finished
        // one.
        DOTween.Kill(transform);
        transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
    }

    public void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
    }


    public void Hide()
    {
        DOTween.Kill(transform);
        transform.DOLocalMove(hidePos, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        BlackBGController.Instance.HideBlackBG(GameDialogType.UnLockWuJinBox, 0);
        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(preGameEventLayer);
        // Back-key state returns to the score box with the game behind it, mirroring what Show
        // set.
        GameBackClickManage.Instance.CurType = GameDialogType.GameScoreBox;
        GameBackClickManage.Instance.PreType = GameDialogType.Game;
        GameBackClickManage.Instance.AndroidBackKeyEnable = false;
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    void CancleOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        Hide();
    }

    void ChallengeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // The game mode is set before loading the play scene, so it is already in place when that
        // scene starts.
        SingletonBase<PlayerData>.Instance.SetGameMode("WuJin");
        LoadingPage.Instance.LoadScene("PlayGameScene");
    }
}
