/*
 * Shows one day of the sign-in calendar: its reward icon, note and count, plus a mark once the day
 * is signed. SigninBox creates seven of these, calls Init on each, and calls SigninedEffect on the
 * day just signed.
 */
using DG.Tweening;
using UnityEngine;

public class SigninItem : MonoBehaviour
{

    public tk2dSprite iconSprite;
    public EasyFontTextMesh dateText;
    public tk2dTextMesh numText;
    public Transform isSigninTran;

    /// <summary>
    /// Only days 1 to 7 are filled; a larger date leaves the tile as the prefab set it. Icon, type
    /// and count all come from entry 0 of the day's reward row.
    /// </summary>
    public void Init(int date, bool isSignin)
    {
        if (date < 8)
        {
            int id = SigninRewardData.Instance.GetRewardId(date)[0];
            iconSprite.SetSprite(RewardData.Instance.GetIconName(id));
            PlayerData.ItemType itemType = RewardData.Instance.GetItemType(id);
            // Power-up icons are shrunk to 60%.
            if (
                itemType == PlayerData.ItemType.Magnet
                || itemType == PlayerData.ItemType.ProtectShield
                || itemType == PlayerData.ItemType.Invincible
                || itemType == PlayerData.ItemType.FullPower
                || itemType == PlayerData.ItemType.MultipleCoin
                )
            {
                iconSprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
            }

            dateText.gameObject.SetActive(true);
            dateText.text = SigninRewardData.Instance.GetNote(date);
            // Coin counts show as a bare number, and other items get an X prefix, for example X2.
            if (itemType == PlayerData.ItemType.Coin)
            {
                numText.text = SigninRewardData.Instance.GetRewardCount(date)[0].ToString();
            }
            else
            {
                numText.text = "X" + SigninRewardData.Instance.GetRewardCount(date)[0].ToString();
            }
            if (isSignin)
            {
                this.isSigninTran.gameObject.SetActive(true);
            }
            else
            {
                this.isSigninTran.gameObject.SetActive(false);
            }
        }
    }

    public void SigninedEffect()
    {
        this.isSigninTran.gameObject.SetActive(true);
        // From() starts the mark at twice its current scale and shrinks it back over 0.2 s.
        this.isSigninTran.DOScale(Vector3.one * 2, 0.2f).SetEase(Ease.InBack).From();
    }
}
