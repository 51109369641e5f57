/*
 * Runs a pausable countdown bar. StartCountDown restarts the coroutine, which shrinks BarFront on
 * each unpaused frame. At zero it calls the overridable CountDownEnd, which hides the object.
 */
using UnityEngine;
using System.Collections;

public class UIProgress : MonoBehaviour
{
    protected float maxValue;
    protected float countValue;

    public tk2dSlicedSprite BarFront;
    public float BarFrontLength = 170;

    public void StartCountDown(float maxValueTemp)
    {
        gameObject.SetActive(true);
        StopCoroutine("CountDown");
        maxValue = maxValueTemp;
        countValue = maxValueTemp;
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown()
    {
        while (countValue > 0)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            countValue -= Time.deltaTime;
            // Width scales with the time left: max 10 after 4 seconds gives 170 × 0.6 = 102.
            // Height stays at 25.
            BarFront.dimensions = new Vector2(BarFrontLength * (countValue / maxValue), 25);
            yield return 0;
        }
        CountDownEnd();
    }

    protected virtual void CountDownEnd()
    {
        StopCoroutine("CountDown");
        gameObject.SetActive(false);
    }
}
