/*
 * Runs the strength-purchase dialog. Init builds one StrengthItem per row of the strength price
 * table and stacks them down the content panel. Show slides the box in behind a dark backdrop, and
 * Hide slides it out the other way. Hide turns the object off only when its tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class StrengthBoxManage : UIBoxBase
{

    public Transform content;

    public static StrengthBoxManage Instance;

    //私有变量
    //子物体布局属性
    private float FirstItemPos = 100f;
    private float ItemHeight = 120f;

    private float playTime = 0.4f;

    private Vector3 hidePos = new Vector3(0, 1000, 0);

    /// <summary>
    /// Rows are 1-based, and y = 100 + 120*(1-i) puts row 1 at 100, row 2 at -20 and row 3 at -140.
    /// </summary>
    public override void Init()
    {
        Instance = this;
        int dataRow = StrengthBuyData.Instance.GetDataRow();

        UnityEngine.Object strengthItemObj = Resources.Load("UIScene/StrengthItem");
        for (int i = 1; i <= dataRow; i++)
        {
            GameObject go = (GameObject)Instantiate(strengthItemObj, Vector3.zero, Quaternion.identity);

            StrengthItem item = go.GetComponent<StrengthItem>();
            item.InitItem(StrengthBuyData.Instance.GetStrengthAdd(i), StrengthBuyData.Instance.GetCost(i));

            Transform goTrans = go.transform;
            goTrans.parent = content;
            goTrans.localPosition = new Vector3(0, FirstItemPos + ItemHeight * (1 - i), 0);
        }
    }

    public override void Show()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Blink, 101);
        gameObject.SetActive(true);
        // Sets the world position to hidePos, then tweens the local position to zero.
        this.transform.position = hidePos;
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.StrengthBox, 0, 0.5f);
        if (QualitySetting.IsHighQuality)
        {
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
        }
        else
        {
            transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
        }
    }
    public override void Hide()
    {
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.StrengthBox, 0);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIController.Instance.Hide(UIBoxType.StrengthBox);
        // -hidePos is (0, -1000, 0), so the box leaves downward. HideCallBack turns it off when
        // the tween ends.
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Back and the close button behave the same: close sound, then Hide.
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
    }

    public void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
    }

}
