/*
 * Confirms leaving a run for the main interface; it is opened on top of the pause box. Show slides
 * it down from (0, 1000), saves the current event layer and sets the back-click state to
 * quit-over-pause. Hide restores the saved layer and sets the back-click state to pause-over-game,
 * whatever state was current before Show. Confirming loads UIScene with the main interface
 * selected.
 */
using DG.Tweening;
using UnityEngine;

public class QuitGameBox : MonoBehaviour
{
    [HideInInspector]
    public static QuitGameBox Instance;
    private GameEventLayer preGameEventLayer;
    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);
    public void Init()
    {
        Instance = this;
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.localPosition = hidePos;
        DOTween.Kill(this.transform);
        this.transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
        GameBackClickManage.Instance.CurType = GameDialogType.GameQuitBox;
        GameBackClickManage.Instance.PreType = GameDialogType.GamePauseBox;
        // Saved so Hide can return to whichever layer was active, rather than a fixed one.
        preGameEventLayer = GameEventLayerController.Instance.curGameEventLayer;
        BlackBGController.Instance.ShowBlackBG(GameDialogType.GameQuitBox,0);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayer.SecondDialog);
    }
    public void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
    public void Hide()
    {
        // This does not kill an unfinished Show tween first; the box deactivates when this move
        // completes.
        this.transform.DOLocalMove(hidePos, playTime).OnComplete(HideCallBack);
        GameBackClickManage.Instance.CurType = GameDialogType.GamePauseBox;
        GameBackClickManage.Instance.PreType = GameDialogType.Game;
        BlackBGController.Instance.HideBlackBG(GameDialogType.GameQuitBox, 0);
        GameEventLayerController.Instance.SetEventLayer(preGameEventLayer);
    }

    void HideCallBack()
    {
        this.gameObject.SetActive(false);
    }
    void SureBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        LoadingPage.Instance.showUIBoxType = UIBoxType.MainInterface;
        LoadingPage.Instance.LoadScene("UIScene");
    }
    void CancleBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }
}
