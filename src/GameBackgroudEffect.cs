/*
 * Toggles the star particles: showing activates the object then plays it, and stopping stops it
 * then deactivates it.
 */
using UnityEngine;

/// <summary>
/// 游戏背景特效
/// </summary>
public class GameBackgroudEffect : MonoBehaviour
{
    public ParticleSystem CirclePartile; //星球特效

    public void ShowStarParticle()
    {
        CirclePartile.gameObject.SetActive(true);
        CirclePartile.Play();
    }
    public void StopStarParticle()
    {
        CirclePartile.Stop();
        CirclePartile.gameObject.SetActive(false);
    }
}
