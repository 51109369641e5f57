/*
 * Fills in one reward entry: an icon, a count label, and a particle burst that plays at once or
 * after half a second. SetItemType must run first, because the icon scale and the count format
 * both branch on the stored type.
 */
using UnityEngine;
using System.Collections;

public class AwardItem : MonoBehaviour
{

    public tk2dSprite iconSprite;
    public tk2dTextMesh countText;

    public ParticleSystem particleEffect;

    private PlayerData.ItemType itemType;

    public void SetItemType(PlayerData.ItemType itemType)
    {
        this.itemType = itemType;
    }
    public void SetIconSprite(string iconName)
    {
        iconSprite.SetSprite(iconName);

        // Power-up icons shrink to 0.6. Other types keep whatever scale the sprite already has.
        if (itemType == PlayerData.ItemType.Magnet || itemType == PlayerData.ItemType.ProtectShield
          || itemType == PlayerData.ItemType.Invincible || itemType == PlayerData.ItemType.FullPower || itemType == PlayerData.ItemType.MultipleCoin)
        {
            iconSprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
        }
    }

    public void SetRewardCount(int count)
    {
        // Coins show the bare number, e.g. 50; every other type gets a prefix, e.g. X3.
        if (itemType == PlayerData.ItemType.Coin)
        {
            countText.text = count.ToString();
        }
        else
        {
            countText.text = "X" + count.ToString();
        }
    }

    public void ShowParticleEffect()
    {
        particleEffect.Play();
    }

    public void DelayShowParticleEffect()
    {
        StartCoroutine("DelayShowEffect");
    }

    IEnumerator DelayShowEffect()
    {
        yield return new WaitForSeconds(0.5f);
        ShowParticleEffect();
    }
}
