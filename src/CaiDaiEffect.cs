/*
 * Scrolls four ribbon transforms horizontally at constant speed while the object is enabled: the
 * UP pair moves toward x -669 and the Down pair toward 669. UP2 and Down1 loop from their starting
 * positions. UP1 and Down2 first run to the edge, then their callbacks snap them to the opposite
 * edge and loop from there. Every tween carries the id "CaiDai", so OnDisable can stop them all
 * and OnEnable starts a fresh set.
 */
using UnityEngine;
using DG.Tweening;


public class CaiDaiEffect : MonoBehaviour
{
    public Transform CaiDaiUP1;
    public Transform CaiDaiUP2;
    public Transform CaiDaiDown1;
    public Transform CaiDaiDown2;

    /// <summary>
    /// With SetSpeedBased this is units per second, not a duration. Crossing from 669 to -669
    /// covers 1338 units, about 13.4 seconds.
    /// </summary>
    float TranCaiDaiSpeed = 100;
    float CaiDaiLeftPosX = -669f;
    float CaiDaiRightPosX = 669f;



    void OnEnable()
    {
        translateCaiDai();
    }

    void OnDisable()
    {
        // This also kills the looping tweens created in the callbacks, so enabling again does not
        // stack a second set.
        DOTween.Kill("CaiDai");
    }

    /// <summary>
    /// 彩带水平移动
    /// </summary>
    void translateCaiDai()
    {
        CaiDaiUP1.DOLocalMove(new Vector3(CaiDaiLeftPosX, CaiDaiUP1.localPosition.y, CaiDaiUP1.localPosition.z), TranCaiDaiSpeed, false).SetSpeedBased(true).OnComplete(Up1CallBack).SetId("CaiDai");
        CaiDaiUP2.DOLocalMove(new Vector3(CaiDaiLeftPosX, CaiDaiUP2.localPosition.y, CaiDaiUP2.localPosition.z), TranCaiDaiSpeed, false).SetSpeedBased(true).SetLoops(-1, LoopType.Restart).SetId("CaiDai");//一致的时间操作

        CaiDaiDown1.DOLocalMove(new Vector3(CaiDaiRightPosX, CaiDaiDown1.localPosition.y, CaiDaiDown1.localPosition.z), TranCaiDaiSpeed, false).SetSpeedBased(true).SetLoops(-1, LoopType.Restart).SetId("CaiDai");//一致的时间操作
        CaiDaiDown2.DOLocalMove(new Vector3(CaiDaiRightPosX, CaiDaiDown2.localPosition.y, CaiDaiDown2.localPosition.z), TranCaiDaiSpeed, false).SetSpeedBased(true).OnComplete(Down2CallBack).SetId("CaiDai");
    }

    void Up1CallBack()
    {
        // The snap must come first, because the looping tween restarts each cycle from the
        // position it starts at.
        CaiDaiUP1.localPosition = new Vector3(CaiDaiRightPosX, CaiDaiUP1.localPosition.y, CaiDaiUP1.localPosition.z);
        CaiDaiUP1.DOLocalMove(new Vector3(CaiDaiLeftPosX, CaiDaiUP1.localPosition.y, CaiDaiUP1.localPosition.z), TranCaiDaiSpeed, false).SetSpeedBased(true).SetLoops(-1, LoopType.Restart).SetId("CaiDai");//一致的时间操作

    }

    void Down2CallBack()
    {
        CaiDaiDown2.localPosition = new Vector3(CaiDaiLeftPosX, CaiDaiDown2.localPosition.y, CaiDaiDown2.localPosition.z);
        CaiDaiDown2.DOLocalMove(new Vector3(CaiDaiRightPosX, CaiDaiDown2.localPosition.y, CaiDaiDown2.localPosition.z), TranCaiDaiSpeed, false).SetSpeedBased(true).SetLoops(-1, LoopType.Restart).SetId("CaiDai");//一致的时间操作
    }

}
