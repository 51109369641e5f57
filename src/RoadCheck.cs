/*
 * Tracks the player crossing road segments through trigger colliders on each segment. Leaving a
 * segment queues it for removal; entering one advances item generation and builds further road.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadCheck : MonoBehaviour
{
	/// <summary>
	/// Roads left but not yet removed. A road is released only when the next one is left: leave A
	/// gives [A], then leave B gives [B] and sends A to CheckAndRemoveRoad.
	/// </summary>
	private List<Transform> exitTransfroms = new List<Transform>();

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("LeaveRoadCollider"))
		{
			RoadBase leftRoad = col.transform.parent.GetComponent<RoadBase>();
			// hasLeave and hasEnter make each road count once even if its collider is hit again.
			if (!leftRoad.hasLeave)
			{
				leftRoad.hasLeave = true;
				exitTransfroms.Add(col.transform.parent);
				if (exitTransfroms.Count >= 2)
				{
					Transform oldestRoad = exitTransfroms[0];
					exitTransfroms.RemoveAt(0);
					MonoSingletonBase<CreateRoadManage>.Instance.CheckAndRemoveRoad(oldestRoad);
				}
			}
		}
		if (col.CompareTag("EnterRoadCollider"))
		{
			RoadBase enteredRoad = col.transform.parent.GetComponent<RoadBase>();
			if (!enteredRoad.hasEnter)
			{
				enteredRoad.hasEnter = true;
				MonoSingletonBase<CreateItemGroupManage>.Instance.itemGroupLengthCount -= RoadConst.RoadEachLength;
				MonoSingletonBase<GameData>.Instance.CurRoad = col.transform.parent.GetComponent<RoadBase>();
				MonoSingletonBase<CreateItemGroupManage>.Instance.CreateRandomItemGroup();
				if (MonoSingletonBase<CreateRoadManage>.Instance.RoadRemains.Count > 0)
				{
					// An enter collider at exactly z 0 calls CreateRemainRoad twice; any other
					// position calls it once.
					if (col.transform.position.z == 0f)
					{
						MonoSingletonBase<CreateRoadManage>.Instance.CreateRemainRoad();
						MonoSingletonBase<CreateRoadManage>.Instance.CreateRemainRoad();
					}
					else
					{
						MonoSingletonBase<CreateRoadManage>.Instance.CreateRemainRoad();
					}
				}
			}
		}
	}
}
