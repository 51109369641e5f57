/*
 * Walks the player through a three-step upgrade guide. Show points a looping hand at the first
 * upgrade button. UpgradeOnClick opens the model box and moves the hand to the second button.
 * SecondUpgradeOnClick clears the guide flag and upgrades, and BackOnClick closes everything. Each
 * step makes one button active, moves the hand and click particle to it, and rebuilds the hand
 * tween under the id HandQuence.
 */
using UnityEngine;
using DG.Tweening;

public class UpgradeGuide : MonoBehaviour {

    public static UpgradeGuide Instance;
    public GameObject UpgradeBtn;                       //升级按钮
    public GameObject SecondUpgradeBtn;                 //二级升级按钮
    public GameObject BackBtn;                          //区域选择界面返回按钮
    public Transform Hand;                              //箭头
    public Transform PointParticle;                     //点击粒子效果
    public EasyFontTextMesh UpgradeNodeText;

    /// <summary>
    /// The hand loops between the button position plus HandPos and the button plus MovePos. A
    /// button at (0,0,0) sends it between (30,-45,0) and (51,-59,0).
    /// </summary>
    Vector3 HandPos = new Vector3(30, -45, 0);
    Vector3 MovePos = new Vector3(51, -59, 0);

    Sequence handSequence;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        // The back key stays off for the whole guide and is turned back on only in BackOnClick.
        GameBackClickManage.Instance.AndroidBackKeyEnable = false;
        BlackBGController.Instance.ShowBlackBG(GameDialogType.UpgradeGuideBox, 0);
        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.GuideLayer);
        gameObject.SetActive(true);
        UpgradeBtn.SetActive(true);
        SecondUpgradeBtn.SetActive(false);
        BackBtn.SetActive(false);
        Hand.localPosition = UpgradeBtn.transform.localPosition + HandPos;
        PointParticle.localPosition = UpgradeBtn.transform.localPosition;
        // Shows the selected model's max level minus one, so a max of 10 displays 9.
        UpgradeNodeText.text = (ModelData.Instance.GetMaxLevel(SingletonBase<PlayerData>.Instance.GetSelectedModel())-1).ToString();

        // Yoyo with int.MaxValue loops keeps the hand bouncing until the sequence is killed by its
        // id.
        handSequence = DOTween.Sequence().SetLoops(int.MaxValue, LoopType.Yoyo).SetId("HandQuence");
        handSequence.Append(Hand.DOLocalMove(UpgradeBtn.transform.localPosition + MovePos, 0.5f));
        handSequence.Play();
    }

    void UpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        GameModelBox.Instance.Show(false);
        UpgradeBtn.SetActive(false);
        SecondUpgradeBtn.SetActive(true);
        BackBtn.SetActive(false);
        Hand.localPosition = SecondUpgradeBtn.transform.localPosition + HandPos;
        PointParticle.localPosition = SecondUpgradeBtn.transform.localPosition;

        // Killing by id first leaves only one hand sequence looping before the new one is built.
        DOTween.Kill("HandQuence");
        handSequence = DOTween.Sequence().SetLoops(int.MaxValue, LoopType.Yoyo).SetId("HandQuence");
        handSequence.Append(Hand.DOLocalMove(SecondUpgradeBtn.transform.localPosition + MovePos, 0.5f));
        handSequence.Play();

        // Background and input layer are set back to the guide's after the model box is shown.
        BlackBGController.Instance.ShowBlackBG(GameDialogType.UpgradeGuideBox, 0);
        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.GuideLayer);
    }

    void SecondUpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // Stores that the upgrade guide is no longer to be shown, before the upgrade runs.
        SingletonBase<PlayerData>.Instance.SetShowUpgradeGuide(false);
        GameUpgradePart.Instance.UpgradeModel();
        UpgradeBtn.SetActive(false);
        SecondUpgradeBtn.SetActive(false);
        BackBtn.SetActive(true);
        Hand.localPosition = BackBtn.transform.localPosition + HandPos;
        PointParticle.localPosition = BackBtn.transform.localPosition;

        DOTween.Kill("HandQuence");
        handSequence = DOTween.Sequence().SetLoops(int.MaxValue, LoopType.Yoyo).SetId("HandQuence");
        handSequence.Append(Hand.DOLocalMove(BackBtn.transform.localPosition + MovePos, 0.5f));
        handSequence.Play();

        BlackBGController.Instance.ShowBlackBG(GameDialogType.UpgradeGuideBox, 0);
        MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.GuideLayer);
    }

    void BackOnClick()
    {
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        GameModelBox.Instance.BackOnClick();

        DOTween.Kill("HandQuence");
        gameObject.SetActive(false);

        // Chains into the reborn guide when that one is still flagged to show.
        if (SingletonBase<PlayerData>.Instance.GetShowRebornGuide()) {
            RebornGuide.Instance.Show();
        }
    }
}
