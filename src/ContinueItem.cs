/*
 * Fills an icon and a count label in one call: power-up types get a 0.6 icon scale, coins show the
 * bare number, and other items get an X prefix, so 2 becomes X2.
 */
using UnityEngine;

public class ContinueItem : MonoBehaviour {
    public tk2dSprite iconSprite;
    public tk2dTextMesh numText;

    public void InitContinuouItem(string iconName, int num, PlayerData.ItemType itemType)
    {
        iconSprite.SetSprite(iconName);
        if (itemType == PlayerData.ItemType.Magnet || itemType == PlayerData.ItemType.ProtectShield
          || itemType == PlayerData.ItemType.Invincible || itemType == PlayerData.ItemType.FullPower || itemType == PlayerData.ItemType.MultipleCoin)
        {
            iconSprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        if (itemType == PlayerData.ItemType.Coin)
        {
            numText.text = num.ToString();
        }
        else
        {
            numText.text = "X" + num;
        }
    }
}
