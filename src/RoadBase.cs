/*
 * Abstract base for road segments. It holds the type, group, section and respawn data that
 * CreateRoadManage assigns, and each subclass sets itself up in Init and clears itself in Reset
 * before it goes back to the pool.
 */
using UnityEngine;

public abstract class RoadBase : MonoBehaviour
{
    [HideInInspector]
    public RoadType roadType;
    [HideInInspector]
    public SceneType sceneType;

    [HideInInspector]
    public int itemGroupId;
    [HideInInspector]
    public RoadSection roadSection;

    [HideInInspector]
    public Vector3 rebornPos;

    [HideInInspector]
    public int vsn;

    [HideInInspector]
    public bool hasEnter;
    [HideInInspector]
    public bool hasLeave;

    public abstract void Init(RoadType roadType, int itemGroupId, RoadSection roadSection, int itemGroupIdNext, bool isOpen, int vsn);
    public abstract void Reset();
}
