/*
 * Coin pickup. Collecting it plays a sound and the player's new-prop particle, adds coins scaled
 * by CoinMultiple, bumps CollectionQianGuanCount, hides the item and shows a coin tip.
 */
using UnityEngine;

public class NewAddCoinItem : PropsBase
{
    public Animation anim;
    private float coinAmount;

    public override void Init(){
        base.Init();
    }

    public override void GetItem()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetSycee, 101);
        PlayerController.Instance.PlayGetNewPropParticle();
        // SilverIcon is worth 5 and GoldenIcon 20 per multiple; e.g. a multiple of 2 gives 10 or
        // 40 coins.
        if (itemType == ItemType.SilverIcon)
        {
            coinAmount = GameData.Instance.CoinMultiple * 5f;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.GetSycee, 101);
            GameData.Instance.CollectionQianGuanCount++;
        }else if (itemType == ItemType.GoldenIcon)
        {
            coinAmount = GameData.Instance.CoinMultiple * 20f;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.GetSycee, 101);
            GameData.Instance.CollectionQianGuanCount++;
        }
        HideObj();
        GameData.Instance.CollectCoin += coinAmount;
        // The float amount is cast to int for the tip; e.g. a multiple of 1.5 on a SilverIcon adds
        // 7.5 but shows 7.
        TipPoolManager.Instance.ShowTextTip(TipType.Coin, (int)coinAmount);
    }

    public override void PlayItemAnimation()
    {
        if (anim != null)
        {
            anim.Play();
        }
    }

    public override void Reset()
    {
        base.Reset();
        if (anim != null)
        {
            anim.Stop();
        }
    }
}
