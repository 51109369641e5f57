/*
 * A magnet pickup. On collection it starts the player's magnet check for GameData.MagnetUseTime
 * and hides itself. Its appearance effect plays an optional Animation and enables and plays an
 * optional particle system. Reset undoes both before the base Reset clears the absorbing flag.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 磁铁(磁铁道具)
/// </summary>
public class Magnet : PropsBase
{
    public Animation anim;
    public ParticleSystem particle;

    /// <summary>
    /// 吸取道具
    /// </summary>
    public override void GetItem()
    {
        PlayerController.Instance.StartMagnetCheck(GameData.MagnetUseTime);
        HideObj();
    }

    /// <summary>
    /// 物体出现动画
    /// </summary>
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

    /// <summary>
    /// 重置物体
    /// </summary>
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
        base.Reset();
    }
}
