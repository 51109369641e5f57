using UnityEngine;
/// <summary>
/// 金币翻倍
/// </summary>
public class MultipleCoin : PropsBase
{
    /// <summary>
    /// 吸取道具
    /// </summary>
    public override void GetItem()
    {
        // Starts the coin multiplier on the player, then hides the pickup.
        PlayerController.Instance.StartMultipleCoin();
        HideObj();
    }
}
