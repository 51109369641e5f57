/*
 * Once its appearance animation starts, this obstacle moves along its local back direction at 25
 * units per second, once per frame, until it is deactivated.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 移动障碍物
/// </summary>
public class MovingObstacle : ObstacleBase 
{
    private float speed = 25f;

    private Vector3 runDirect = Vector3.back;

    /// <summary>
    /// 物体出现动画
    /// </summary>
    public override void PlayItemAnimation()
    {
        StartCoroutine(MovingItem());
    }


    /// <summary>
    /// 物体移动
    /// </summary>
    private IEnumerator MovingItem()
    {
        while (gameObject.activeInHierarchy)
        {
            // Movement holds, without ending the loop, while the game is paused, not yet running,
            // or the player is dead.
            while (GameData.Instance.IsPause || !GameData.Instance.isStartRun || GameData.Instance.IsDead)
            {
                yield return 0;
            }
            transform.Translate(runDirect * speed * Time.deltaTime);
            yield return 0;
        }
    }
}
