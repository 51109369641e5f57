/*
 * Runs the pop-up that sells protect shields during a run. Show fills its texts from either the
 * pay-version JSON data or the plain tips table, lays out the buttons for the platform, and pauses
 * the game behind a dialog layer and black background. Hide undoes those steps, unpauses, and
 * slides the box off screen before deactivating it. A successful payment adds two shields and
 * closes the box; a close or back press closes it without buying.
 */
using UnityEngine;
using PayBuild;
using DG.Tweening;

public class ProtectShieldBox : MonoBehaviour
{
    public static ProtectShieldBox Instance;

    public EasyFontTextMesh TipText;
    public EasyFontTextMesh BuyText;
    public EasyFontTextMesh TitleText;
    public GameObject BuyBtn;
    public GameObject CancelBtn;
    public GameObject CloseBtn;
    public tk2dSprite CloseSprte;
    /// <summary>
    /// Tween duration in seconds; Hide lowers it to 0.3 and nothing restores 0.4, so every Show
    /// after the first also scales in over 0.3 s.
    /// </summary>
    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);
    /// <summary>
    /// Sets Instance, which PlayerUI uses to open the box. The title is read once here; the tip and
    /// button texts are refreshed on every Show.
    /// </summary>
    public void Init()
    {
        Instance = this;
        TitleText.text = PayTipsData.Instance.GetName((int)PayItemType.ProtectShield);
    }

    /// <summary>
    /// The box appears by scaling up from zero rather than sliding. High quality uses an elastic
    /// ease, otherwise a back ease. It records the previous back-click state so Hide can return to
    /// it, and pauses the game, which also freezes the HUD's flashing coroutines.
    /// </summary>
    public void Show()
    {
        PayVersionSetting();

        this.gameObject.SetActive(true);
        this.transform.localScale = Vector3.zero;
        this.transform.localPosition = Vector3.one;
        if (QualitySetting.IsHighQuality)
        {
            this.transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
        }
        else
        {
            this.transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        }
        GameBackClickManage.Instance.PreType = GameBackClickManage.Instance.CurType;
        GameBackClickManage.Instance.CurType = GameDialogType.GameProtectShieldBox;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayer.Dialog);
        BlackBGController.Instance.ShowBlackBG(GameDialogType.GameProtectShieldBox, 0);
        GameData.Instance.IsPause = true;
    }

    public void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.ProtectShield_Close, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }

    /// <summary>
    /// DOTween.Kill stops a scale-in that may still be running, so it does not fight the exit
    /// tween. The box leaves downward to -hidePos, (0, -1000), and HideCallBack deactivates it when
    /// the move completes.
    /// </summary>
    public void Hide()
    {
        GameBackClickManage.Instance.CurType = GameBackClickManage.Instance.PreType;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayer.UI);
        BlackBGController.Instance.HideBlackBG(GameDialogType.GameProtectShieldBox, 0);
        playTime = 0.3f;
        DOTween.Kill(this.transform);
        this.transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
        GameData.Instance.IsPause = false;
    }

    /// <summary>
    /// With a cancel button, Buy and Cancel sit side by side with a 200 by 80 collider. Otherwise
    /// Buy is centred, Close is shown instead of Cancel, and Buy gets a 400 by 300 collider raised
    /// 100 units.
    /// </summary>
    void PayVersionSetting()
    {
        if (PlayerData.Instance.GetPayVersionEnable())
        {
            PayJsonDataHelperMethod.SetHintText(PayJsonType.ProtectShield, TipText);
            PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.ProtectShield, CloseSprte);
            // The table writes the cost with a dot, so it is parsed the same under every culture.
            float money = float.Parse(PayTipsData.Instance.GetCost(PayItemType.ProtectShield), System.Globalization.CultureInfo.InvariantCulture);
            BuyText.text = PayJsonData.Instance.GetButtonText(PayJsonType.ProtectShield, money);
        }
        else
        {
            TipText.text = PayTipsData.Instance.GetTipText((int)PayItemType.ProtectShield);
            BuyText.text = PayTipsData.Instance.GetBuyText((int)PayItemType.ProtectShield);
        }

        if (PlatformSetting.Instance.ShowCancelBtn)
        {
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(true);
            CloseBtn.SetActive(false);
            BuyBtn.transform.localPosition = new Vector3(100, -220, 0);
            CancelBtn.transform.localPosition = new Vector3(-100, -220, 0);
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200, 80, 0);
            BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
        }
        else
        {
            BuyBtn.SetActive(true);
            CancelBtn.SetActive(false);
            CloseBtn.SetActive(true);
            BuyBtn.transform.localPosition = new Vector3(0, -220, 0);
            BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400, 300, 0);
            BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0, 100, 0);
        }
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    void GetOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        PayBuildPayManage.Instance.Pay((int)PayItemType.ProtectShield, BuyProtectShieldCallBack);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.ProtectShield_Buy, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.ProtectShield_Close, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
    }
    /// <summary>
    /// Only a result equal to "Success" grants the two shields and closes the box. Any other result
    /// leaves the box open and the game paused.
    /// </summary>
    void BuyProtectShieldCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.ProtectShield, 2);
            Hide();
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_ProtectShield, new string[] { "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel() });
        }
    }
}
