using UnityEngine;

/// <summary>
/// 拼接: the joint piece at the end of a road piece's building. The building may be shifted
/// sideways (StraightRoad lines it up with a side lane), while the joint has to meet the next road
/// piece, so it is put back on the road's centre line at the far end.
/// </summary>
public class PingJie : MonoBehaviour
{
	/// <summary>
	/// Where the joint sits in the road piece's space.
	/// </summary>
	public Vector3 targetPosition = new Vector3(0f, 0f, RoadConst.RoadEachLength);

	public void SetTargetPosition()
	{
		Transform road = gameObject.GetComponentInParent<RoadBase>(true).transform;
		transform.position = road.TransformPoint(targetPosition);
	}
}
