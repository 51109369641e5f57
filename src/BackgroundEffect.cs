/*
 * Switches between two mutually exclusive particle effects and two mutually exclusive background
 * objects, with a light object toggled on its own. Each Show method returns early when its target
 * is already playing or active. Otherwise it turns the other one off before turning its own on.
 */
using UnityEngine;

public class BackgroundEffect : MonoBehaviour {


    public ParticleSystem KissParticle;
    public ParticleSystem CirclePartile;

    //背景根节点
    public GameObject ColorBg;//彩色单车背景
    public GameObject BlueBg;//蓝色单车背景
    public GameObject LightBg;//加速云



    //显示圆圈
    public void ShowCirclePartile()
    {
        // Repeated calls do nothing while the circle effect is already playing.
        if (CirclePartile.isPlaying)
            return;
        KissParticle.Stop();
        KissParticle.gameObject.SetActive(false);

        CirclePartile.gameObject.SetActive(true);

        CirclePartile.Play();


    }
    //显示亲吻  
    public void ShowKissParticle()
    {
        if (KissParticle.isPlaying)
            return;
        CirclePartile.Stop();
        CirclePartile.gameObject.SetActive(false);
        KissParticle.gameObject.SetActive(true);

        KissParticle.Play();
    }

    //停止亲吻
    public void StopKissParticle()
    {

        // Only stops emission; the kiss object stays active, unlike when ShowCirclePartile
        // switches away from it.
        KissParticle.Stop();
    }


    //显示光
    public void ShowLight(bool flag)
    {
        LightBg.SetActive(flag);
    }

    //显示彩色背景
    public void ShowColorBg()
    {
        if (ColorBg.activeSelf)
            return;
        BlueBg.SetActive(false);
        ColorBg.SetActive(true);
    }
    //显示蓝色背景
    public void ShowBlueBg()
    {
        if (BlueBg.activeSelf)
            return;
        ColorBg.SetActive(false);
        BlueBg.SetActive(true);
    }
}
