/*
 * A pickup that switches scene lighting and music when collected, chosen by curChangType. Enter
 * darkens the ambient light, sets a blue fog and pauses music for a battle sound. Leave sets other
 * light and fog values, stops the battle sound and resumes music. Its collider is disabled on
 * pickup, so it fires only once until Reset re-enables it and restores the halo and bomb
 * particles.
 */
using UnityEngine;



/// <summary>
/// 切换特效场景道具逻辑
/// </summary>
public class QuickChang : PropsBase
{
    /// <summary>
    /// 道具光环特效
    /// </summary>
    public Transform particleHaloTran;
    /// <summary>
    /// 道具爆炸特效
    /// </summary>
    public Transform particleBombTran;
    /// <summary>
    /// 道具变化类型
    /// </summary>
    public ChangeType curChangType;
    /// <summary>
    /// 道具变化类型：进入 离开特效场景
    /// </summary>
    public enum ChangeType
    {
        Enter,//进入特效场景
        Leave//离开特效场景
    }

    public override void GetItem()
    {
        particleHaloTran.gameObject.SetActive(false);
        particleBombTran.gameObject.SetActive(true);
        if (curChangType == ChangeType.Enter)
        {
            // Colours are written on a 0-255 scale and divided by 255, e.g. 30 becomes about 0.118
            // and alpha 255 becomes 1.
            RenderSettings.ambientLight = new Color(30.0f, 30.0f, 30.0f, 255.0f) / 255.0f;
            RenderSettings.fogColor = new Color(62.0f, 101.0f, 133.0f, 255.0f) / 255.0f;
            AudioManger.Instance.PauseMusic();
            AudioManger.Instance.PlaySound(AudioManger.SoundName.BattleHeigh);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Suilie);
        }
        else if (curChangType == ChangeType.Leave)
        {
            RenderSettings.ambientLight = new Color(49.0f, 49.0f, 49.0f, 255.0f) / 255.0f;
            RenderSettings.fogColor = new Color(101.0f, 179.0f, 255.0f, 255.0f) / 255.0f;
            AudioManger.Instance.StopSound(AudioManger.SoundName.BattleHeigh);
            AudioManger.Instance.UnPauseMusic();
        }
        transform.GetComponent<Collider>().enabled = false;
    }

    public override void Reset()
    {
        base.Reset();
        particleHaloTran.gameObject.SetActive(true);
        particleBombTran.gameObject.SetActive(false);
        transform.GetComponent<Collider>().enabled = true;
    }
}
