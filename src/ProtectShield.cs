/*
 * Shield pickup: if no shield is already active, collecting it adds one ProtectShield to the
 * player's stored items and hides the pickup.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 护盾
/// </summary>
public class ProtectShield : PropsBase
{
    /// <summary>
    /// 吸取道具
    /// </summary>
    public override void GetItem()
    {
        if (GameData.Instance.isProtectShield)
        {
            // The item stays visible and nothing is added.
            return;
        }
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.ProtectShield, 1);
        HideObj();
    }
}
