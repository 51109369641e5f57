/*
 * Fills one reward slot: sets the count text and icon scale by item type, then sets the icon
 * sprite. Coin and Jewel show the bare number at 0.8 scale. The five power-up types show "X" plus
 * the count at 0.6 scale. Strength shows "X" plus the count at 0.8 scale.
 */
using DG.Tweening;
using UnityEngine;


public class GiftItemData : MonoBehaviour {

    public tk2dSprite IconSprite;
    public tk2dTextMesh CountText;

    public void Init(PlayerData.ItemType itemType, string iconName, int rewardCount)
    {
        if (itemType == PlayerData.ItemType.Coin || itemType == PlayerData.ItemType.Jewel)
        {
            CountText.text = rewardCount.ToString();
            IconSprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else if (itemType == PlayerData.ItemType.Magnet ||
                 itemType == PlayerData.ItemType.ProtectShield ||
                 itemType == PlayerData.ItemType.Invincible ||
                 itemType == PlayerData.ItemType.FullPower ||
                 itemType == PlayerData.ItemType.MultipleCoin)
        {
            CountText.text = "X" + rewardCount;
            IconSprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        else if (itemType == PlayerData.ItemType.Strength)
        {
            CountText.text = "X" + rewardCount;
            IconSprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        // Any other item type keeps the text and scale the slot already had; only the sprite
        // changes.
        IconSprite.SetSprite(iconName);
    }
}
