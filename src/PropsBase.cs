/*
 * Base class for collectable props. Subclasses override GetItem, PlayItemAnimation and Reset, and
 * call HideObj to deactivate themselves. UseAbsorbAnim starts a coroutine unless absorbing is
 * disabled or the object is inactive. Each frame the coroutine pulls the prop toward a target,
 * then calls GetItem. Init and Reset clear the inherited isUseAbsorbing flag, and the pull sets
 * it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 加分道具基类
/// </summary>
public class PropsBase : ItemBase
{
    /// <summary>
    /// 存储是否可以被吸附
    /// </summary>
    public bool isCanBeAbsorb = true;

    /// <summary>
    /// 吸附时物体速度
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// 吸附时跑得速度变化引起的差值，使吸取动画效果保持一致
    /// </summary>
    private float runspeedDelta = 1f;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        isUseAbsorbing = false;
    }

    /// <summary>
    /// 吸取道具
    /// </summary>
    public override void GetItem()
    {
       
    }

    /// <summary>
    /// 隐藏物体
    /// </summary>
    public override void HideItem()
    {
        
    }

    /// <summary>
    /// 改变物体类型
    /// </summary>
    /// <param name="type">物体类型</param>
    public override void ChangeItem(ItemType type)
    {
        
    }

    /// <summary>
    /// 物体出现动画
    /// </summary>
    public override void PlayItemAnimation()
    {
       
    }
    
    /// <summary>
    /// 重置物体
    /// </summary>
    public override void Reset()
    {
        isUseAbsorbing = false;
    }

    /// <summary>
    /// 使用吸引动画
    /// </summary>
    public override void UseAbsorbAnim(Transform target)
    {
        if (!isCanBeAbsorb)
        {
            return;
        }
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(UseAbsorb(target));
        }
    }

    /// <summary>
    /// 使用吸收
    /// </summary>
    private IEnumerator UseAbsorb(Transform target)
    {
        bool isLoop = true;
        isUseAbsorbing = true;
        // Ratio of current to original run speed; it both speeds up the pull and widens the
        // capture distance, so the pull looks the same at any run speed.
        runspeedDelta = GameData.Instance.runSpeed / GameData.Instance.origRunSpeed;
        Vector3 targetPos = Vector3.zero;
        float starttime = Time.time;
        while (isLoop)
        {
            //必须加这2行，否则物体会提前吸入脚下
            targetPos = target.position;
            targetPos.y += 0.3f;
            targetPos.z += 2;
            // The lerp factor grows with elapsed time; e.g. at ratio 1 it is 0.25 after 0.2 s and
            // 0.5 at 0.4 s, and a doubled speed doubles these.
            transform.position = Vector3.Lerp(transform.position, targetPos, ((Time.time - starttime) / 0.8f) * runspeedDelta);
            Vector3 dis = transform.position - target.position;
            // Ends when within 2 units of the target's true position at ratio 1 (squared distance
            // below 4), or after 0.4 s at most; ratio 2 allows squared distance up to 8.
            if (dis.sqrMagnitude < 4.0f * runspeedDelta || Time.time - starttime > 0.4f)
            {
                isLoop = false;
                GetItem();
            }
            yield return 0;
        }
        Reset();
        StopCoroutine("UseAbsorb");
        yield return 0;
    }

    /// <summary>
    /// 隐藏物体
    /// </summary>
    protected virtual void HideObj()
    {
        // Deactivating also stops any coroutines running on this object.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 开始播放碰撞动画
    /// </summary>
    public virtual void BeAttackedAnimation()
    {

    }
}
