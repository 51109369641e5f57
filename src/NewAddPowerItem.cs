/*
 * A pickup that hides itself and, for ItemType.RedBottle only, either opens a level gift box or
 * gives power to the player. With isKouFei set, if the selected level has a nonzero gift id and
 * its gift state is true, GameHelpBox is shown and GetItem returns before any count, sound or
 * power is applied. Otherwise it increments the bottle counter, plays feedback and adds
 * GameData.RedBottleCount as power. PlayItemAnimation and Reset start and stop the optional
 * animation and particle, each null-checked.
 */
using UnityEngine;

/// <summary>
/// 增加体力道具
/// </summary>
public class NewAddPowerItem : PropsBase
{
    protected float powerAmount;
    
    public Animation anim;
    
    public ParticleSystem particle;

    public bool isKouFei = false;

    public override void Init()
    {
        base.Init();
    }

    public override void GetItem()
    {
        if (itemType == ItemType.RedBottle)
        {
            HideObj();

            if (isKouFei)
            {
                int curLevelId = SingletonBase<PlayerData>.Instance.GetSelectedLevel();
                int giftId = LevelData.Instance.GetLevelGift(curLevelId);

                if (SingletonBase<PlayerData>.Instance.GetLevelGiftState(curLevelId) && (giftId != 0))
                {
                    GameHelpBox.Instance.InitData(giftId);
                    GameHelpBox.Instance.Show();
                    return;
                }
            }
            
            MonoSingletonBase<GameData>.Instance.CollectPowerBottleCount++;
            
            AudioManger.Instance.PlaySound(AudioManger.SoundName.RedBottle);
            PlayerController.Instance.PlayGetBottleParticle();
            
            // The amount stays a float for AddPlayerPower and is rounded only for the tip text,
            // e.g. 2.6 is shown as 3.
            powerAmount = GameData.RedBottleCount;
            MonoSingletonBase<GameData>.Instance.AddPlayerPower(powerAmount);
            
            TipPoolManager.Instance.ShowTextTip(TipType.AddPower, Mathf.RoundToInt(powerAmount));
            PlayerController.Instance.PlayGetPhysicalPowerParticle();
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
        if (anim != null) anim.Stop();
        if (particle != null)
        {
            particle.Stop();
            particle.gameObject.SetActive(false);
        }
        base.Reset();
    }
}
