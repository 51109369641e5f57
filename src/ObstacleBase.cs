/*
 * Base behaviour for obstacles the player runs into. GetItem first checks isActive and the
 * player's hide state, then tries a sideways knock-away (XieTui) when canBeXieTui is set and the
 * player's turn matches, and otherwise resolves the hit as an invincible smash, a shield block or
 * a power loss. A knock-away picks a target road through RoadConst, shortens its offset at the
 * nearest QiangBi wall with a raycast, tweens the obstacle with DOTween and spins its Modle child
 * in a coroutine. Init and Reset undo these changes and recurse into childObstacles, so a
 * composite obstacle behaves as one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

/// <summary>
/// 障碍物基类
/// </summary>
public class ObstacleBase : ItemBase
{
    /// <summary>
    /// 减去的玩家体力
    /// </summary>
    public float reducePlayerPower;

    /// <summary>
    /// 是否可移动障碍物
    /// </summary>
    public bool isMovingObstacle;

    /// <summary>
    /// 是否可以泄退
    /// </summary>
    public bool canBeXieTui;

    /// <summary>
    /// 用于屏蔽自己的障碍物 (是否可碰撞)
    /// </summary>
    public bool isActive = true;

    /// <summary>
    /// 组合根节点
    /// </summary>
    public Transform root;

    /// <summary>
    /// 组合障碍物 子元素
    /// </summary>
    public ObstacleBase[] childObstacles;

    /// <summary>
    /// 障碍物模型（泄退时旋转）
    /// </summary>
    private Transform modleTrans;

    private List<Transform> dropList = new List<Transform>();

    //泄退距离
    private float z_distanceXieTui = 23;

    /// <summary>
    /// Reactivates every direct child of this transform and re-arms collision through isActive;
    /// entries in childObstacles are initialised recursively, and null slots are skipped.
    /// </summary>
    public override void Init()
    {
        isActive = true;
        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }

        if ((childObstacles != null) && (childObstacles.Length > 0))
        {
            foreach (var item in childObstacles)
            {
                if (item!=null)
                {
                    item.Init();
                }
            }
        }
    }

    /// <summary>
    /// Called on contact with the player. The order matters: an inactive obstacle does nothing, the
    /// player's hide-item state removes it at no cost, and a successful knock-away returns early.
    /// Only after that are invincibility, zero damage, the shield and finally power loss checked,
    /// in that order.
    /// </summary>
    public override void GetItem()
    {
        if (isActive == false)
        {
            return;
        }

        if (PlayerController.Instance.isReduceHideItem)
        {
            HideItem();
            return;
        }

        if (canBeXieTui)
        {
            //泄退逻辑
            if (CheckXieTui(transform.localPosition.x))
            {
                //计算道具毁坏数量
                DestroyController.Instance.CalculateDestroyCount();

                //决定障碍物被水平击飞的时间
                float xieTuiTime = 0.5f;

                //获得该障碍物所在的路线
                RoadPosition myRoadPosition = RoadConst.GetRoadPosition(transform.localPosition.x, itemGroup.mainType);

                //障碍物的模型
                modleTrans = transform.FindChild("Modle");

                // A left turn kicks the obstacle left unless it already sits on SecondaryLeft; in
                // that case control falls through to the right-turn check and then to the damage
                // checks below.
                if ((MonoSingletonBase<GameData>.Instance.CurPlayerActionState == PlayerActionState.TurnLeft) && (myRoadPosition != RoadPosition.SecondaryLeft))
                {
                    PlayerController.Instance.animatorController.KickLeft();
                    MonoSingletonBase<GameData>.Instance.kickCount++;

                    if (itemType == ItemType.Chomper)
                    {
                        ((Chomper)this).LeftHurt();
                        MonoSingletonBase<GameData>.Instance.PusuChomperCount++;
                    }

                    // The sound name is built from the kick counter capped at 5, e.g. kickCount 3
                    // gives CharacterPushObstacle_3 and kickCount 8 gives CharacterPushObstacle_5.
                    // Enum.Parse throws if the built name is not a member of SoundName.
                    AudioManger.SoundName soundName = (AudioManger.SoundName)Enum.Parse(typeof(AudioManger.SoundName), "CharacterPushObstacle_" + (MonoSingletonBase<GameData>.Instance.kickCount > 5 ? 5 : MonoSingletonBase<GameData>.Instance.kickCount));
                    AudioManger.Instance.PlaySound(soundName, SingletonBase<PlayerData>.Instance.GetSelectedModel());

                    float x;
                    // Asks RoadConst for the road one step to the left (-1). Moving onto
                    // SecondaryLeft uses half a main width plus half a secondary width, and any
                    // other move uses a full main width.
                    RoadPosition xieTuiTargetRoad = RoadConst.GetRoadPosition(myRoadPosition, itemGroup.mainType, itemGroup.secondaryType, -1, true);
                    if (xieTuiTargetRoad == RoadPosition.SecondaryLeft)
                    {
                        x = RoadConst.SecondaryWidth / 2 + RoadConst.MainWidth / 2;
                    }
                    else
                    {
                        x = RoadConst.MainWidth;
                    }
                    // Negative x pushes the obstacle left, while z_distanceXieTui (23) also
                    // carries it forward along the road.
                    Vector3 add = new Vector3(-x, 0, z_distanceXieTui);

                    // Shrinks add in place when a QiangBi wall lies on the path, so the tween
                    // stops before the wall.
                    CheckXieTuiDistance(transform.position, ref add);

                    // The move lasts xieTuiTime (0.5 s) with OutQuart easing. The spin runs 0.1 s
                    // longer, so the model keeps turning as the move settles.
                    transform.DOLocalMove(transform.localPosition + add, xieTuiTime).SetEase(Ease.OutQuart);
                    StartCoroutine(XTRotate(xieTuiTime + 0.1f));
                    PlayerController.Instance.PlayXieTuiParticle();
                    TipPoolManager.Instance.ShowChengNeng(transform.position);

                    // Returning here skips the invincibility, shield and damage handling, so a
                    // kicked obstacle never costs power.
                    ItemDropManager.Instance.RandomDrop(transform.position);
                    return;
                }
                else if ((MonoSingletonBase<GameData>.Instance.CurPlayerActionState == PlayerActionState.TurnRight) && (myRoadPosition != RoadPosition.SecondaryRight))
                {
                    PlayerController.Instance.animatorController.KickRight();
                    MonoSingletonBase<GameData>.Instance.kickCount++;

                    if (itemType == ItemType.Chomper)
                    {
                        ((Chomper)this).RightHurt();
                        MonoSingletonBase<GameData>.Instance.PusuChomperCount++;
                    }

                    AudioManger.SoundName soundName = (AudioManger.SoundName)Enum.Parse(typeof(AudioManger.SoundName), "CharacterPushObstacle_" + (MonoSingletonBase<GameData>.Instance.kickCount > 5 ? 5 : MonoSingletonBase<GameData>.Instance.kickCount));
                    AudioManger.Instance.PlaySound(soundName, SingletonBase<PlayerData>.Instance.GetSelectedModel());

                    float x;
                    // Mirror of the left branch: +1 picks the road to the right, and a positive x
                    // pushes right.
                    RoadPosition xieTuiTargetRoad = RoadConst.GetRoadPosition(myRoadPosition, itemGroup.mainType, itemGroup.secondaryType, 1, true);
                    if (xieTuiTargetRoad == RoadPosition.SecondaryRight)
                    {
                        x = RoadConst.SecondaryWidth / 2 + RoadConst.MainWidth / 2;
                    }
                    else
                    {
                        x = RoadConst.MainWidth;
                    }
                    Vector3 add = new Vector3(x, 0, z_distanceXieTui);

                    CheckXieTuiDistance(transform.position, ref add);

                    transform.DOLocalMove(transform.localPosition + add, xieTuiTime).SetEase(Ease.OutQuart);
                    StartCoroutine(XTRotate(xieTuiTime + 0.1f));
                    PlayerController.Instance.PlayXieTuiParticle();
                    TipPoolManager.Instance.ShowChengNeng(transform.position);

                    ItemDropManager.Instance.RandomDrop(transform.position);
                    return;
                }
            }
        }

        // Invincibility removes the obstacle and tallies it by type before reducePlayerPower is
        // looked at. Without invincibility, an obstacle with zero or negative reducePlayerPower is
        // ignored and stays active.
        if (MonoSingletonBase<GameData>.Instance.isInvincible)
        {
            HideItem();
            CalculateItemCount();
        }
        else if (reducePlayerPower <= 0)
        {
            return;
        }
        else if (MonoSingletonBase<GameData>.Instance.isProtectShield)
        {
            HideItem();
            // 播放护盾碰撞特效
            PlayerController.Instance.ProtectShieldCollisionEffect();
            PlayObstacleSound();
        }
        else
        {
            // Marks this obstacle as having hurt the player; Reset clears the flag.
            IsHertPlayer = true;
 

            MonoSingletonBase<GameData>.Instance.ReducePlayerPower(reducePlayerPower);

            // A player flying to either side is sent back to the main road when hit.
            if ((MonoSingletonBase<GameData>.Instance.CurPlayerState == PlayerState.FlyLeft) || (MonoSingletonBase<GameData>.Instance.CurPlayerState == PlayerState.FlyRight))
            {
                PlayerController.Instance.TurnToMainRode();
            }
            
            PlayerController.Instance.StartRemoveObstacle();
            PlayObstacleSound();
        }
    }

    /// <summary>
    /// Turns off collision first, then hides the composite root when one is set, so all grouped
    /// pieces vanish together; otherwise only this object is hidden.
    /// </summary>
    public override void HideItem()
    {
        isActive = false;

        if (root != null)
        {
            root.gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the obstacle and asks MagicGiftController to produce the given type at its position.
    /// </summary>
    public override void ChangeItem(ItemType type)
    {
        HideItem();

        MagicGiftController.Instance.MagicGift(type, transform.position);
    }

    /// <summary>
    /// Picks a hit sound by itemType. Types not listed, such as QiangBi, play nothing.
    /// </summary>
    public void PlayObstacleSound()
    {
        switch (itemType)
        {
            case ItemType.CollapsegBuildin:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CollisionSound);
                break;
            case ItemType.RollAndJumpObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.JumpObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.RollObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.CommonObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.Chomper:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.TollStation:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.MetalHit);
                break;
            case ItemType.CarObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarCrash);
                break;
            case ItemType.NoLadderBusObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarCrash);
                break;
            default:
                break;
        }
    }

    public override void PlayItemAnimation()
    {
    }

    /// <summary>
    /// Undoes the visible changes of a hit or knock-away. It reactivates this object, zeroes the
    /// Modle rotation left by XTRotate (modleTrans is only found during a knock-away) and zeroes
    /// the Shadow offset, then resets childObstacles. isActive is restored by Init, not here.
    /// </summary>
    public override void Reset()
    {
        IsHertPlayer = false;

        gameObject.SetActive(true);
        //续体需要 物品动作等转向旋转到0
        if (modleTrans != null)
        {
            modleTrans.localRotation = Quaternion.identity;
        }

        //障碍物阴影
        Transform shadow = transform.FindChild("Shadow");
        if (shadow != null)
        {
            shadow.localPosition = Vector3.zero;
        }

        if ((childObstacles != null) && (childObstacles.Length > 0))
        {
            foreach (var item in childObstacles)
            {
                if (item != null)
                {
                    item.Reset();
                }
            }
        }
    }

    /// <summary>
    /// 判断是否满足泄退条件
    /// </summary>
    /// <param name="x">障碍物的本地x坐标</param>
    private bool CheckXieTui(float x)
    {
        RoadPosition myRoadPosition = RoadConst.GetRoadPosition(x, itemGroup.mainType);

        // With no turn in progress, a knock-away needs the obstacle on a different road from the
        // player. During a turn, it needs the obstacle on the player's current road.
        if (MonoSingletonBase<GameData>.Instance.CurPlayerActionState == PlayerActionState.None)
        {
            return myRoadPosition != PlayerController.Instance.CurRunRoadPosition;
        }

        return myRoadPosition == PlayerController.Instance.CurRunRoadPosition;
    }

    /// <summary>
    /// 检测泄退路径上是否有墙壁，有则缩短泄退距离
    /// </summary>
    /// <param name="startPos">起始点</param>
    /// <param name="add">泄退位移，碰到墙壁时被缩短到墙壁前</param>
    private void CheckXieTuiDistance(Vector3 startPos, ref Vector3 add)
    {
        Vector3 direction = add;
        // The length of add becomes the ray length, e.g. add (-4, 0, 23) casts about 23.35 units.
        float orginalMag = Vector3.Magnitude(direction);

        direction.Normalize();//把距离归一化

        RaycastHit[] hits = Physics.RaycastAll(startPos, direction, orginalMag);
        float nearestWall = float.MaxValue;

        foreach (var hit in hits)
        {
            ItemBase hitItemBase = hit.transform.GetComponent<ItemBase>();
            Renderer hitRenderer = hit.transform.GetComponent<Renderer>();

            if (hitItemBase && (hitItemBase.itemType == ItemType.QiangBi) && hit.distance < nearestWall)  //如果碰到墙壁那么
            {
                // The offset ends 3 units short of the wall, e.g. a wall 10 away along the path
                // gives a 7 long offset. RaycastAll does not sort hits, so the nearest wall is kept.
                nearestWall = hit.distance;
                add = (hit.point - transform.position - direction * 3);
            }
        }
    }

    /// <summary>
    /// 泄退过程中，障碍物应该自身有一个旋转的表现方式
    /// </summary>
    /// <returns></returns>
    private IEnumerator XTRotate(float time)
    {
        // Spins the model 600 degrees per second about its up axis for the given time, e.g. 0.6 s
        // gives about 360 degrees. modleTrans must already have been found by GetItem.
        while ((time > 0))
        {
            modleTrans.Rotate(600 * Vector3.up * Time.deltaTime);

            time -= Time.deltaTime;
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// 统计无敌状态下撞掉的障碍物种类数量
    /// </summary>
    private void CalculateItemCount()
    {
        // Only these four types are tallied; every other type is ignored.
        switch (itemType)
        {
            case ItemType.QuanTou:
                MonoSingletonBase<GameData>.Instance.DodgeQuanTouCount++;
                break;
            case ItemType.Blackboard:
                MonoSingletonBase<GameData>.Instance.RollBlackboardCount++;
                break;
            case ItemType.Clown:
                MonoSingletonBase<GameData>.Instance.DodgeClownCount++;
                break;
            case ItemType.SandBag:
                MonoSingletonBase<GameData>.Instance.DodgeSandbagCount++;
                break;
            default:
                break;
        }
    }
}
