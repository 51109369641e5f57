/*
 * A modal waiting spinner. Show saves the current back-key dialog type and event layer, blocks
 * input with the Nothing layer and a black background, and spins the arrow. Hide restores the
 * saved layer and the background for the saved dialog, then stops the spin. Calling Show twice
 * without a Hide overwrites the saved layer with Nothing.
 */
using DG.Tweening;
using UnityEngine;

public class GameWaitingBox : MonoBehaviour
{
    public static GameWaitingBox Instance;

    public Transform ArrowTran;
    private GameDialogType preBoxType;
    private GameEventLayer preGameEventLayer;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        preBoxType = GameBackClickManage.Instance.CurType;
        preGameEventLayer = MonoSingletonBase<GameEventLayerController>.Instance.curGameEventLayer;

        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.Nothing);
        BlackBGController.Instance.ShowBlackBG(GameDialogType.GameWaitingBox);
        gameObject.SetActive(true);

        ArrowTran.localEulerAngles = Vector3.zero;
        // One full turn per second at constant speed, restarting for int.MaxValue loops; in
        // practice it runs until Hide kills it.
        ArrowTran.DOLocalRotate(new Vector3(0, 0, 360), 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(int.MaxValue, LoopType.Restart);
    }

    public void Hide()
    {
        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(preGameEventLayer);
        BlackBGController.Instance.ShowBlackBG(preBoxType);
        ArrowTran.DOKill();
        gameObject.SetActive(false);
    }
}
