/*
 * Shows a dialog that slides down from 1000 units above to the origin and back, with a black
 * background behind it. Back is ignored while a slide is running, and closing deactivates the
 * object once its slide ends. The challenge button closes the dialog, then calls OnClick on the
 * level item named for the player's current challenge level.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 未解锁无尽模式界面控制
/// </summary>
public class LockWuJinBoxControl : UIBoxBase
{





    float playTime = 0.3f;
    Vector3 hidePos = new Vector3(0, 1000, 0);
    /// <summary>
    /// 子类实现初始化方法
    /// </summary>
    public override void Init()
    {

    }
    /// <summary>
    /// 进入
    /// </summary>
    public override void Show()
    {
        transform.localPosition = hidePos;
        gameObject.SetActive(true);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.LockWuJinBox);
        DOTween.Kill(transform);
        transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// 退出
    /// </summary>
    public override void Hide()
    {

        UIBlackBGController.Instance.HideBlackBG(UIBoxType.LockWuJinBox);
        UIController.Instance.Hide(UIBoxType.LockWuJinBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);

        DOTween.Kill(transform);
        transform.DOLocalMove(hidePos, playTime).SetEase(Ease.InBack).OnComplete(HideCall);
    }
    /// <summary>
    /// 返回
    /// </summary>
    public override void Back()
    {
        // Ignoring Back mid-slide keeps a half-finished opening from being reversed, and keeps
        // Hide from running twice.
        if (DOTween.IsTweening(transform) == true)
            return;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlaySoundType.Effect);


        Hide();
    }


    void HideCall()
    {
        gameObject.SetActive(false);
    }



    void ChallengeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.Effect);

        Hide();
        //在关卡选择界面点击到当前挑战关卡上
        DuplicateBoxManage.Instance.itemParent.FindChild("DuplicateItem" + PlayerData.Instance.GetCurrentChallengeLevel()).GetComponent<DuplicateItem>().OnClick();
    }

    void DelayShowModelBox()
    {
        UIController.Instance.Show(UIBoxType.ModelBox);
    }



    void QuitOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.Effect);

        Hide();
    }
}
