/*
 * Pickup that plays a power sound and the bottle particle when collected. It adds a fixed 10 to
 * the player's destroy value through GameData, shows a tip of 10 and hides itself. An item of type
 * Xin also increments CollectXinCount and shows a tip at its position.
 */
using UnityEngine;

/// <summary>
/// 这是吃到药水、喜糖，加破坏的，与金币相关的
/// </summary>
public class NewAddDestroyItem : PropsBase
{
    /// <summary>
    /// 增长的药水数量
    /// </summary>
    protected float destroyAmount;
    public Animation anim;
    public ParticleSystem particle;
    public override void Init(){
        base.Init();
    }

    public override void GetItem()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetPower, 101);
        PlayerController.Instance.PlayGetBottleParticle();
        destroyAmount = 10;
        GameData.Instance.AddPlayerDestroy(10f);
        TipPoolManager.Instance.ShowTextTip(TipType.Destroy, 10);
        HideObj();
        if (itemType == ItemType.Xin)
        {
            GameData.Instance.CollectXinCount += 1;
            // Read after HideObj; deactivating does not move the transform, so this is still the
            // pickup's world position.
            TipPoolManager.Instance.ShowChengNeng(transform.position);
        }
    }

    public override void PlayItemAnimation()
    {
        if (anim != null)
        {
            anim.Play();
        }
        if (particle != null)
        {
            particle.gameObject.SetActive(true);
            particle.Play();
        }
    }

    public override void Reset()
    {
        if (anim != null)
        {
            anim.Stop();
        }
        if (particle != null)
        {
            particle.Stop();
            particle.gameObject.SetActive(false);
        }
        // Effects stop first, then the base Reset clears the absorbing flag.
        base.Reset();
    }
}
