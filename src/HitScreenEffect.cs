/*
 * Plays a monster-hits-the-screen animation on HitMonster. ShowHitEffect picks a side from the
 * sign of flyPos.x and starts one coroutine. The coroutine places the monster, waits, slams it
 * from z = 50 to z = 33, shakes the camera when that tween ends, then lets the monster sag, drop
 * and disappear. isShowing blocks overlapping calls until the coroutine clears it, about 2.3
 * seconds later.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class HitScreenEffect : MonoBehaviour
{
    public static HitScreenEffect Instance;

    public Transform HitMonster;

    /// <summary>
    /// Set in ShowHitEffect and cleared only at the end of either coroutine; calls made while it is
    /// true are ignored.
    /// </summary>
    public bool isShowing = false;

    private void Start()
    {
        Instance = this;
    }

    public void ShowHitEffect(Vector3 flyPos)
    {
        if (isShowing)
        {
            return;
        }
        isShowing = true;
        HitMonster.gameObject.SetActive(false);
        // An x of exactly 0 counts as the left side.
        if (flyPos.x > 0)
        {
            StartCoroutine(HitRightAnim());
        }
        else
        {
            StartCoroutine(HitLeftAnim());
        }
    }

    private IEnumerator HitRightAnim()
    {
        // The integer Random.Range excludes its maximum, so x is 6 to 12; the monster starts
        // upside down near the top.
        var randomX = Random.Range(6, 13);
        HitMonster.localRotation = Quaternion.Euler(0, 0, 180);
        HitMonster.localPosition = new Vector3(randomX, 16, 50);
        yield return new WaitForSeconds(0.3f);
        HitMonster.gameObject.SetActive(true);
        HitMonster.DOLocalMove(new Vector3(randomX, Random.Range(6, 16), 33), 0.2f).OnComplete(ScreenShake);
        yield return new WaitForSeconds(0.5f);
        HitMonster.DOLocalMove(new Vector3(randomX, 4, 33), 0.5f);
        yield return new WaitForSeconds(1f);
        // The object is deactivated 0.5 s into this 1 s drop, so the drop is never seen to finish.
        HitMonster.DOLocalMove(new Vector3(randomX, -12, 33), 1).SetEase(Ease.InOutQuart);
        yield return new WaitForSeconds(0.5f);
        HitMonster.gameObject.SetActive(false);
        isShowing = false;
    }
    private IEnumerator HitLeftAnim()
    {
        // Gives x from -12 to -9, upright and lower on screen than the right-side start.
        var randomX = Random.Range(-12, -8);
        HitMonster.localRotation = Quaternion.Euler(0, 0, 0);
        HitMonster.localPosition = new Vector3(randomX, 3, 50);
        yield return new WaitForSeconds(0.3f);
        HitMonster.gameObject.SetActive(true);
        HitMonster.DOLocalMove(new Vector3(randomX, Random.Range(-2, -12), 33), 0.2f).OnComplete(ScreenShake);
        yield return new WaitForSeconds(0.5f);
        HitMonster.DOLocalMove(new Vector3(randomX, -14, 33), 0.5f);
        yield return new WaitForSeconds(1f);
        HitMonster.DOLocalMove(new Vector3(randomX, -26, 33), 1).SetEase(Ease.InOutQuart);
        yield return new WaitForSeconds(0.5f);
        HitMonster.gameObject.SetActive(false);
        isShowing = false;
    }

    private void ScreenShake()
    {
        CameraFollow.Instance.ActiveShake();
    }
}
