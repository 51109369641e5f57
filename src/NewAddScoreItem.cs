/*
 * Score pickup. Collecting it plays the score particle and sound, chooses a score by item type,
 * increments that type's counter, adds the score to ScoreCount, shows a score tip and hides
 * itself.
 */
using UnityEngine;

/// <summary>
/// 增加分数的物体  这是吃到物体，加积分的
/// </summary>
public class NewAddScoreItem : PropsBase
{
    /// <summary>
    /// 增长的分数量
    /// </summary>
    private int scoreAmount;
    public Animation anim;
    public ParticleSystem particle;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init(){
        base.Init();
    }

    /// <summary>
    /// 获取物体
    /// </summary>
    public override void GetItem()
    {
        PlayerController.Instance.PlayGetScoreParticle();
        // PinkPackage gives 100, Trophy 500 and ColorStar 200, each bumping its own counter; e.g.
        // two trophies add 1000 to ScoreCount and raise CollectionJiangBeiCount by 2.
        if (itemType == ItemType.PinkPackage)
        {
            scoreAmount = 100;
            GameData.Instance.CollectionBaoBaoCount++;
        }
        else if (itemType == ItemType.Trophy)
        {
            GameData.Instance.CollectionJiangBeiCount++;
            scoreAmount = 500;
        }
        else if (itemType == ItemType.ColorStar)
        {
            GameData.Instance.CaiXingCount++;
            scoreAmount = 200;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetJifen, 101);
        GameData.Instance.ScoreCount += scoreAmount;
        TipPoolManager.Instance.ShowTextTip(TipType.Score, scoreAmount);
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
        // Anim and particle are both optional, so each is null-checked; effects stop before the
        // base Reset clears the absorbing flag.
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
