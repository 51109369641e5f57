/*
 * Shows the one key full level purchase popup for a single model. InitData stores the model and
 * the UpgradePart to call back and fills in the name and icon. Show then fills in the hint, price
 * and button layout and scales the popup in. The buy button starts payment 10 with
 * UpgradeToFullLevelCallBack, and Hide slides the popup down and deactivates it when the slide
 * ends. InitData should come before Show, because the hint's XX is replaced with the name text
 * already set.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using PayBuild;

public class OneKeyFullLevelBox : UIBoxBase
{
    [HideInInspector]
    public static OneKeyFullLevelBox Instance;

    public tk2dSprite IconSprite;
    public EasyFontTextMesh NameText;
    public EasyFontTextMesh HintText;
    public EasyFontTextMesh PayBtText;
    public GameObject BuyBtn;
    public GameObject CancelBtn;
    public GameObject CloseBtn;
    public tk2dSprite CloseSprte;

    int modelId;
    UpgradePart upgradeData;
    float playTime = 0.4f;

    /// <summary>
    /// Hide moves the popup to the negation of this value, 1000 units below its place.
    /// </summary>
    Vector3 hidePos = new Vector3(0, 1000, 0);

    public override void Init()
    {
        Instance = this;
    }

    public void InitData(int modelId, UpgradePart upgradeData)
    {
        this.modelId = modelId;
        this.upgradeData = upgradeData;
        NameText.text = ModelData.Instance.GetName(modelId);
        IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
    }

    public override void Show()
    {
        PayVersionSetting();
        gameObject.SetActive(true);
        // Killing earlier tweens keeps a pending hide from deactivating the popup after it has
        // reopened, because a killed tween does not run its OnComplete.
        DOTween.Kill(transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        // The high-quality setting uses an elastic scale-in, while other settings use a simpler
        // overshoot.
        if (QualitySetting.IsHighQuality)
        {
            transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
        }
        else
        {
            transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        }

        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.OneKeyFullLevelBox, 0.0f, 0.5f);
    }

    public override void Hide()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        DOTween.Kill(transform);
        // The box is reported hidden at once while it is still sliding away; HideCallBack
        // deactivates it when the slide ends.
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
        UIController.Instance.Hide(UIBoxType.OneKeyFullLevelBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.OneKeyFullLevelBox);
    }

    public override void Back()
    {
        // Hide plays the close sound, also for the back key and a finished purchase.
        Hide();
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    void PayVersionSetting()
    {
        if (PlayerData.Instance.GetPayVersionEnable())
        {
            PayJsonDataHelperMethod.SetHintText(PayJsonType.OneKeyToFullLevel, HintText);
            if (PlayerData.Instance.IsShenHeType())
            {
                // The ShenHe hint carries an XX placeholder, which is replaced with the model name
                // set by InitData.
                HintText.text = HintText.text.Replace("XX", NameText.text);
            }
            PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.OneKeyToFullLevel, CloseSprte);
            var costStr = PayTipsData.Instance.GetCost(PayItemType.OneKeyFullLevel);
            // The table writes the cost with a dot, so it is parsed the same under every culture.
            var costFloat = float.Parse(costStr, System.Globalization.CultureInfo.InvariantCulture);
            PayBtText.text = PayJsonData.Instance.GetButtonText(PayJsonType.OneKeyToFullLevel, costFloat);
        }
        else
        {
            HintText.text = PayTipsData.Instance.GetTipText(10);
            PayBtText.text = PayTipsData.Instance.GetBuyText(10);
        }

        // With a cancel button, the buy and cancel buttons sit 100 units either side of center and
        // the buy hit box matches the 200 by 80 button.
        if (PlatformSetting.Instance.ShowCancelBtn)
        {
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(true);
            CloseBtn.SetActive(false);
            BuyBtn.transform.localPosition = new Vector3(100, -210, 0);
            CancelBtn.transform.localPosition = new Vector3(-100, -210, 0);
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200, 80, 0);
            BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
        }
        else
        {
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(false);
            CloseBtn.SetActive(true);
            BuyBtn.transform.localPosition = new Vector3(0, -210, 0);
            // The buy hit box is 300 tall with its center shifted up 100, so it spans local y -50
            // to 250 and also takes taps above the button.
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0);
            BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);
        }
    }

    private void SureBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Uses the same number 10 as the non-pay tip texts. On success UpgradePart's callback
        // runs, which needs upgradeData to have been set by InitData.
        PayBuildPayManage.Instance.Pay(10, upgradeData.UpgradeToFullLevelCallBack);
    }

    private void CloseBtnOnClick()
    {
        Hide();
    }
}
