/*
 * Builds the endless road out of pooled "Road#<vsn>" segments laid end to end along local z, each
 * one road length long. Init spawns four segments straight away. The 6-argument CreateRoad queues
 * one Hashtable per segment of an item group into RoadRemains, and CreateRemainRoad turns the
 * oldest queued entry into a real segment. The 7-argument CreateRoad does the spawning: it places
 * the segment at NextRoadPos, turns lanes on by main type, sets the respawn point and records the
 * segment in RoadList. CheckAndRemoveRoad and RemoveRoad return segments to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class CreateRoadManage : MonoSingletonBase<CreateRoadManage>
{
    [HideInInspector]
    private static Vector3 BeginRoadPos = new Vector3(0f, 0f, -2f * RoadConst.RoadEachLength); 

    private SpawnPool SceneObjPool;

    private Transform RoadTran;

    private Transform RoadParent;

    [HideInInspector]
    public List<Transform> RoadList = new List<Transform>();

    /// <summary>
    /// Running total of spawned length: each spawn adds L and each removal subtracts L.
    /// </summary>
    public float curRoadLength;

    public float roadLengthTemp;

    public int roadFlag;

    /// <summary>
    /// Where the next spawned segment goes; each straight spawn moves it forward by L, and the
    /// per-segment height offset is not added to it.
    /// </summary>
    private Vector3 NextRoadPos = BeginRoadPos; 

    private Vector3 NextRoadRotate = Vector3.zero;

    public bool first = true;

    /// <summary>
    /// FIFO queue of segments still to be spawned; entries are added at the back and
    /// CreateRemainRoad takes them from index 0.
    /// </summary>
    public List<Hashtable> RoadRemains = new List<Hashtable>();
    
    public override void Init ()
    {
        RoadParent = transform;
        if (SceneObjPool == null)
        {
            // The pool is looked up only once and reused by every spawn and despawn after that.
            SceneObjPool = PoolManager.Pools["RoadPool"];
        }

        int itemGroupID = CreateItemGroupManage.Instance.GetFirstItemGroupId();

        RoadType type = ItemGroupData.Instance.GetRoadType(itemGroupID);
        int vsn = ItemGroupData.Instance.GetVsn(itemGroupID);

        // The first three startup segments get a next-group id of 0; only the fourth is marked End
        // and points to the first item group.
        RandomCreateRoad(type, 0, vsn, true, false);

        RandomCreateRoad(type, 0, vsn, true, false);

        RandomCreateRoad(type, 0, vsn, true, false);

        RandomCreateRoad(type, 0, vsn, true, true);

        // Zeroes the counters after the startup segments, so the four spawns above are not counted
        // in curRoadLength.
        roadFlag = 0;
        curRoadLength = 0;
    }

    /// <summary>
    /// Spawns one segment at once instead of queuing it; the section is Middle, or Middle|End when
    /// isOpenEnd is true.
    /// </summary>
    public void RandomCreateRoad(RoadType type, int itemGroupId, int vsn, bool isOpen, bool isOpenEnd = false, float height = 0)
    {
        CreateRoad(type, itemGroupId, height, isOpenEnd == false ? RoadSection.Middle : RoadSection.Middle | RoadSection.End, isOpenEnd == false ? 0 : CreateItemGroupManage.Instance.GetFirstItemGroupId(), vsn, isOpen);
    }

    /// <summary>
    /// Splits a group of curItemGroupLength into L-sized queue entries without spawning any. For
    /// example, with length 3L you get Middle|Start, Middle, Middle|End. A length of 0 or less
    /// queues nothing.
    /// </summary>
    public void CreateRoad(RoadType roadType, int itemGroupId, float curItemGroupLength, int vsn, float height = 0, bool isOpen = false)
    {
        roadLengthTemp = 0;

        while (roadLengthTemp < curItemGroupLength)
        {
            RoadSection roadSection = RoadSection.Middle;
            if (roadLengthTemp == 0)
            {
                roadSection = roadSection | RoadSection.Start;
            }
            // End is added only when the step lands exactly on curItemGroupLength, so a length
            // that is not a whole multiple of L gets no End entry.
            if (roadLengthTemp + RoadConst.RoadEachLength == curItemGroupLength)
            {
                roadSection = roadSection | RoadSection.End;
            }

            Hashtable data = new Hashtable();
            data["roadType"] = roadType;
            data["itemGroupId"] = itemGroupId;
            data["height"] = height;
            data["roadSection"] = roadSection;
            data["isOpen"] = isOpen;
            // The next group id is read separately for each entry when it is queued, not when the
            // entry is spawned.
            data["itemGroupIdNext"] = CreateItemGroupManage.Instance.TryGetNextGroupId();
            data["vsn"] = vsn;
            RoadRemains.Add(data);

            roadLengthTemp += RoadConst.RoadEachLength;
        }
    }

    /// <summary>
    /// Spawns at most one segment per call; an empty queue does nothing.
    /// </summary>
    public void CreateRemainRoad()
    {
        if (RoadRemains.Count > 0)
        {
            Hashtable data = RoadRemains[0];
            RoadRemains.RemoveAt(0);

            CreateRoad((RoadType)data["roadType"], 
                (int)data["itemGroupId"], 
                (float)data["height"], 
                (RoadSection)data["roadSection"], 
                (int)data["itemGroupIdNext"],
                (int)data["vsn"],
                (bool)data["isOpen"]);
        }
    }

    /// <summary>
    /// Only the three straight road types spawn here and advance NextRoadPos. The segment prefab
    /// must have a "roads" child holding Left, Center and Right.
    /// </summary>
    public void CreateRoad(RoadType roadType, int itemGroupId, float height, RoadSection roadSection, int itemGroupIdNext, int vsn, bool isOpen)
    {
        switch (roadType)
        {
            case RoadType.OfficeStraight:
            case RoadType.CorridorStraight:
            case RoadType.ElevatorStraight:
                RoadTran = SceneObjPool.Spawn("Road#" + vsn, RoadParent);
                RoadTran.localPosition = NextRoadPos;
                RoadTran.localRotation = Quaternion.Euler(NextRoadRotate);
                NextRoadPos += new Vector3(0, 0, RoadConst.RoadEachLength);
                break;
        }

        Transform roads = RoadTran.Find("roads");
        Transform left = roads.Find("Left");
        Transform center = roads.Find("Center");
        Transform right = roads.Find("Right");

        // Respawn x offset: it stays 0 when the Center lane is active and becomes a side lane's
        // centre when only Left or only Right is active.
        float TurnCenterX = 0f;
        switch (ItemGroupData.Instance.GetMainType(itemGroupId))
        {
            case MainType.Left:
                left.gameObject.SetActive(true);
                center.gameObject.SetActive(false);
                right.gameObject.SetActive(false);
                TurnCenterX = RoadConst.GetCenterX(RoadPosition.MainLeft, default(MainType));
                break;
            case MainType.Left | MainType.Middle:
                left.gameObject.SetActive(true);
                center.gameObject.SetActive(true);
                right.gameObject.SetActive(false);
                TurnCenterX = 0f;
                break;
            case MainType.Left | MainType.Middle | MainType.Right:
                left.gameObject.SetActive(true);
                center.gameObject.SetActive(true);
                right.gameObject.SetActive(true);
                TurnCenterX = 0f;
                break;
            case MainType.Middle:
                left.gameObject.SetActive(false);
                center.gameObject.SetActive(true);
                right.gameObject.SetActive(false);
                TurnCenterX = 0f;
                break;
            case MainType.Middle | MainType.Right:
                left.gameObject.SetActive(false);
                center.gameObject.SetActive(true);
                right.gameObject.SetActive(true);
                TurnCenterX = 0f;
                break;
            case MainType.Right:
                left.gameObject.SetActive(false);
                center.gameObject.SetActive(false);
                right.gameObject.SetActive(true);
                TurnCenterX = RoadConst.GetCenterX(RoadPosition.MainRight, default(MainType));
                break;
        }

        // rebornPos is written after Init, so the value set below is the one kept.
        RoadTran.GetComponent<RoadBase>().Init(roadType, itemGroupId, roadSection, itemGroupIdNext, isOpen, vsn);

        //设置offset

        Vector3 basePos = RoadTran.localPosition;

        // Height raises only this segment; the segments after it are still placed from the
        // unraised NextRoadPos.
        RoadTran.localPosition = new Vector3(basePos.x, basePos.y + height, basePos.z);

        Vector3 roadPos = RoadTran.localPosition;

        RoadTran.GetComponent<RoadBase>().rebornPos = new Vector3(roadPos.x + TurnCenterX, roadPos.y, roadPos.z);

        RoadList.Add(RoadTran);

        curRoadLength += RoadConst.RoadEachLength;
    }
    
    /// <summary>
    /// Names are compared so that the oldest tracked segment is dropped too when it is not the one
    /// passed in. RoadList must not be empty.
    /// </summary>
    public void CheckAndRemoveRoad(Transform roadTran)
    {
        if (RoadList[0].name.CompareTo(roadTran.name) != 0)
        {
            RemoveRoad(RoadList[0]);
        }

        RemoveRoad(roadTran);
    }

    public void RemoveRoad(Transform roadTran)
    {
        // No segment is removed after a win, in the new-player state, or while the player is below
        // z = 200.
        if (GameData.Instance.isWin == true || PlayerData.Instance.GetNewPlayerState() == true || PlayerController.Instance.transform.position.z < 200f)
        {
            return;
        }

        // Untracked transforms are ignored, which keeps curRoadLength from going down twice for
        // the same segment.
        if (RoadList.Contains(roadTran))
        { 
            roadTran.GetComponent<RoadBase>().Reset();
            curRoadLength -= RoadConst.RoadEachLength;
            SceneObjPool.Despawn(roadTran);
            RoadList.Remove(roadTran);
        }
    }
}
