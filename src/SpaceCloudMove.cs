/*
 * Scrolls a cloud downward at the shared cloud speed unless paused.
 */
using UnityEngine;

public class SpaceCloudMove : MonoBehaviour
{

	void Update () {
		if (SpaceGameData.Instance.IsPause) return;
		transform.position -= new Vector3 (0, SpaceGameData.Instance.cloudSpeed * Time.deltaTime, 0);
	}
}
