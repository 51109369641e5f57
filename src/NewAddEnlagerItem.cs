/*
 * Pickup that, when collected, only plays the score particle and score sound and hides itself,
 * adding no score. Its particle must be assigned, because appearance and reset use it without a
 * null check.
 */
using UnityEngine;

/// <summary>
/// 这个类是吃了道具，只是让外面的框放大，不是获得积分
/// </summary>
public class NewAddEnlagerItem : PropsBase
{
    public ParticleSystem particle;
    public override void Init(){
        base.Init();
    }

    public override void GetItem()
    {
        PlayerController.Instance.PlayGetScoreParticle();
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetJifen, 101);
        HideObj();
    }

    public override void PlayItemAnimation()
    {
        particle.gameObject.SetActive(true);
        particle.Play();
    }

    public override void Reset()
    {
        particle.Stop();
        particle.gameObject.SetActive(false);
        base.Reset();
    }
}
