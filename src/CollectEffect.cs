/*
 * Flies a pooled collect item toward the fixed endPos and hands it back to
 * CollectEffectManager.Recycle when done. EffectDirect starts at the world origin and eases in
 * with SmoothDamp until it is within 30 units of endPos. BezierEffect picks a start point from the
 * road and player state, builds a curve with a random bend, and steps along it over 50 frames.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CollectEffect : MonoBehaviour
{
    private Vector3 startPos;
    public Bezier myBezier;
    private float controlX;
    private float controlY;


    private Vector3 endPos = new Vector3(105, 349, 0); //货币终点
    private Vector3 velocity = Vector3.zero;
    private float moveTime = 0.8f;

    public void AnimEffectBezier()
    {
    }

    public void AnimEffectDirect()
    {
        StartCoroutine(EffectDirect());
    }

    IEnumerator EffectDirect()
    {
        bool isLoop = true;
        // Resetting to 1 matters because each frame takes 0.03 off. After about 33 frames it
        // reaches zero or below, where SmoothDamp uses its minimum smooth time.
        moveTime = 1;
        transform.position = Vector3.zero;
        while (isLoop)
        {
            transform.position = Vector3.SmoothDamp(transform.position, endPos, ref velocity, moveTime);

            moveTime-=0.03f;

            if (Vector3.Distance(transform.position,endPos)<30)
            {
                isLoop = false;
            }
            yield return 0;

        }
        // Waits one extra frame before recycling.
        yield return 0;
        CollectEffectManager.Instance.Recycle(transform);
        StopCoroutine("Effect");
    }

    /// <summary>
    /// 这是贝塞曲线
    /// </summary>
    /// <returns></returns>

    IEnumerator BezierEffect()
    {
        //根据类型，调整初始点
        if (MonoSingletonBase<GameData>.Instance.CurPlayerRoadState == PlayerRoadState.TunnelRoad)
        {
            // On the tunnel road the start is raised to y 100 regardless of player state.
            startPos = new Vector3(0, 100, 0);
        }
        else
        {
            switch (MonoSingletonBase<GameData>.Instance.CurPlayerState)
            {
                case PlayerState.Jump:
                    startPos = Vector3.zero;
                    break;
                case PlayerState.Roll:
                    startPos = new Vector3(0, -150, 0);
                    break;
                default:
                    startPos = new Vector3(0, -100, 0);
                    break;
            }
        }

        // The int overload gives whole numbers from -80 to 79. Both control points are equal,
        // bending the curve toward (controlX, -20).
        controlX = Random.Range(-80, 80);
        controlY = -20;

        myBezier = new Bezier(startPos, new Vector3(controlX, controlY, 0), new Vector3(controlX, controlY, 0), endPos);

        // i from 1 to 50 gives t = 0.02 up to 1.0, one point per frame.
        for (int i = 1; i <= 50; i++)
        {
            transform.position = myBezier.GetPointAtTime((float)(i * 0.02));
            yield return 0;
        }
        CollectEffectManager.Instance.Recycle(transform);
        StopCoroutine("BezierEffect");
    }

}
