/*
 * A pickup that, when collected, swaps its idle particle for a burst effect and a sound.
 * PlayItemAnimation starts the idle particle, and Reset stops and reshows it and hides the burst
 * before the base reset. Neither particle field is null-checked, so both must be assigned.
 */
using UnityEngine;

/// <summary>
/// 超越道具
/// </summary>
public class PreWinItem : PropsBase
{
    public ParticleSystem particle;

    public ParticleSystem particleBaoPo;
    public override void Init()
    {
        base.Init();
    }

    public override void GetItem()
    {
        particle.gameObject.SetActive(false);
        particleBaoPo.gameObject.SetActive(true);
        particleBaoPo.Play();
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Suilie);
    }

    public override void PlayItemAnimation()
    {
        particle.Play();
    }

    public override void Reset()
    {
        particle.Stop();
        particle.gameObject.SetActive(true);
        particleBaoPo.gameObject.SetActive(false);
        base.Reset();
    }
}
