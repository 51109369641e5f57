/*
 * Dims the screen behind dialogs by moving one tk2d sprite to a layer and sorting order chosen per
 * dialog type, then fading its colour. Init must run before ShowBlackBG or HideBlackBG, because it
 * sets the static Instance and caches the sprite and renderer they use. Show and Hide share the
 * layer, sortingOrder and color fields, so a case that sets only color keeps the layer and order
 * from the previous call. Both methods kill the tween with id "BlackBgTween" before starting a new
 * one, so only the latest fade drives the colour.
 */
using UnityEngine;
using DG.Tweening;

public class BlackBGController : MonoBehaviour
{
    [HideInInspector]
    public static BlackBGController Instance;

    tk2dSprite blackBg;
    Renderer renderer;
    int layer;
    int sortingOrder;
    Color color;

    public void Init()
    {
        Instance = this;
        blackBg = GetComponent<tk2dSprite>();
        renderer = GetComponent<Renderer>();
    }

    /// <summary>
    /// Maps the dialog being opened to a layer, order and target alpha. The default showTime of 0
    /// gives a fade with no duration. A dialog type not listed here reuses the values left by the
    /// previous call.
    /// </summary>
    public void ShowBlackBG(GameDialogType dialogType, float showTime = 0)
    {
        switch (dialogType)
        {
            // These types get alpha 0, so the background is fully transparent on layer 5.
            case GameDialogType.Game:
            case GameDialogType.GameModelBox:
                layer = 5;
                sortingOrder = 0;
                color = new Color(1, 1, 1, 0);
                break;

            // Each later group uses a higher layer or sorting order with alpha 0.5, so a dialog
            // opened over another gets its own placement.
            case GameDialogType.GamePauseBox:
            case GameDialogType.GameRebornBox:
            case GameDialogType.GameScoreBox:
            case GameDialogType.GameHelpBox:
            case GameDialogType.GameProtectShieldBox:
            case GameDialogType.RoleRelayBox:
                layer = 12;
                sortingOrder = 30;
                color = new Color(1, 1, 1, 0.5f);
                break;

            case GameDialogType.GameRewardBox:
            case GameDialogType.GameQuitBox:
            case GameDialogType.UnLockWuJinBox:
                layer = 13;
                sortingOrder = 60;
                color = new Color(1, 1, 1, 0.5f);
                break;

            case GameDialogType.GameShopBox:
            case GameDialogType.GameGiftBox:
            case GameDialogType.GameOneKeyFullLevelBox:
            case GameDialogType.RebornGuideBox:
            case GameDialogType.UpgradeGuideBox:
                layer = 14;
                sortingOrder = 0;
                color = new Color(1, 1, 1, 0.5f);
                break;
            case GameDialogType.GameShopSureBox:
                layer = 15;
                sortingOrder = 30;
                color = new Color(1, 1, 1, 0.5f);
                break;
            case GameDialogType.GameWaitingBox:
                layer = 15;
                sortingOrder = 90;
                color = new Color(1, 1, 1, 0.5f);
                break;
        }
        gameObject.layer = layer;
        renderer.sortingOrder = sortingOrder;

        // Killing by id first stops an unfinished fade from fighting the new one over
        // blackBg.color.
        DOTween.Kill("BlackBgTween");
        // The getter and setter tween the whole Color. The target keeps RGB at 1, so the visible
        // change is mainly alpha, moving from its current value.
        DOTween.To(() => blackBg.color, x => blackBg.color = x, color, showTime).SetId("BlackBgTween");
    }

    /// <summary>
    /// Maps the dialog being closed to the state of what stays beneath it. For example, closing
    /// GameShopSureBox returns to layer 14, order 0, which is what ShowBlackBG sets for
    /// GameShopBox.
    /// </summary>
    public void HideBlackBG(GameDialogType dialogType, float showTime = 0)
    {
        switch (dialogType)
        {
            case GameDialogType.GameShopSureBox:
                layer = 14;
                sortingOrder = 0;
                color = new Color(1, 1, 1, 0.5f);
                break;
            // Closing these returns to layer 12, order 30 at alpha 0.5, the same state ShowBlackBG
            // sets for the pause group.
            case GameDialogType.GameModelBox:
            case GameDialogType.GameRewardBox:
            case GameDialogType.GameQuitBox:
            case GameDialogType.UnLockWuJinBox:
                layer = 12;
                sortingOrder = 30;
                color = new Color(1, 1, 1, 0.5f);
                break;

            // These cases only fade to alpha 0, leaving layer and sortingOrder as last set.
            case GameDialogType.Game:
            case GameDialogType.GamePauseBox:
            case GameDialogType.GameRebornBox:
            case GameDialogType.GameShopBox:
            case GameDialogType.GameScoreBox:
            case GameDialogType.GameGiftBox:
            case GameDialogType.GameHelpBox:
            case GameDialogType.GameProtectShieldBox:
            case GameDialogType.GameOneKeyFullLevelBox:
            case GameDialogType.RebornGuideBox:
            case GameDialogType.UpgradeGuideBox:
            case GameDialogType.RoleRelayBox:
                color = new Color(1, 1, 1, 0);
                break;

        }
        gameObject.layer = layer;
        renderer.sortingOrder = sortingOrder;

        DOTween.Kill("BlackBgTween");
        DOTween.To(() => blackBg.color, x => blackBg.color = x, color, showTime).SetId("BlackBgTween");
    }
}
