/*
 * Updates GameData.CurPlayerRoadState from the tag of each trigger entered: tunnel entry gives
 * TunnelRoad, LevelTunnelCollider gives StraightRoad and EnterLowBridge gives LowBridge; other
 * tags change nothing.
 */
using UnityEngine;

public class RoadTypeCheck : MonoBehaviour
{
	private bool isCreated;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("EnterTunnelCollider"))
		{
			MonoSingletonBase<GameData>.Instance.CurPlayerRoadState = PlayerRoadState.TunnelRoad;
		}
		else if (col.CompareTag("LevelTunnelCollider"))
		{
			MonoSingletonBase<GameData>.Instance.CurPlayerRoadState = PlayerRoadState.StraightRoad;
		}
		else if (col.CompareTag("EnterLowBridge"))
		{
			MonoSingletonBase<GameData>.Instance.CurPlayerRoadState = PlayerRoadState.LowBridge;
		}
	}
}
