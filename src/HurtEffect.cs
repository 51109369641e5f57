/*
 * Pulses a red overlay while active. Show resets the overlay to transparent and starts a looping
 * coroutine that fades alpha up to 0.5 and back down. The loop idles frame by frame while the game
 * is paused, won or dead. Stop ends the coroutine by name and clears the overlay. The coroutine is
 * started by its string name so that StopCoroutine(string) can stop it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class HurtEffect : MonoBehaviour
{
    public static HurtEffect Instance;

    public tk2dSprite redSprite;

    private void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        // Starts from full transparency so the first pulse fades in from nothing.
        redSprite.color = new Color(1, 0, 0, 0);
        gameObject.SetActive(true);
        StartCoroutine("IEHurtEffect");
    }

    public void Stop()
    {
        StopCoroutine("IEHurtEffect");
        redSprite.color = new Color(1, 0, 0, 0);
        gameObject.SetActive(false);
    }

    private IEnumerator IEHurtEffect()
    {
        while (true)
        {
            while (MonoSingletonBase<GameData>.Instance.IsPause || MonoSingletonBase<GameData>.Instance.isWin || MonoSingletonBase<GameData>.Instance.IsDead)
            {
                yield return 0;
            }
            ShowHurtEffect();
            yield return new WaitForSeconds(0.3f);
            HideHurtEffect();
            // Each cycle lasts 0.8 s: a 0.3 s fade in, a 0.3 s fade out, then 0.2 s fully clear.
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void ShowHurtEffect()
    {
        DOTween.To(() => redSprite.color, x => redSprite.color = x, new Color(1, 0, 0, 0.5f), 0.3f);
    }

    private void HideHurtEffect()
    {
        DOTween.To(() => redSprite.color, x => redSprite.color = x, new Color(1, 0, 0, 0f), 0.3f);
    }
}
