using UnityEngine;

/// <summary>
/// 相机跟随: keeps the camera rig at offset from the player. Forward it follows at once; sideways
/// and in height it catches up over a few frames. Height follows the ground (GameData.CurRoadHeight)
/// unless GameData.isCameraFlowJump asks it to follow the player's jumps and flights;
/// GameData.isResetCameraAtOnce puts the rig in place in one frame and is cleared.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow Instance;

	/// <summary>
	/// The rig's position relative to the player.
	/// </summary>
	public Vector3 offset = new Vector3(0f, 3.5f, -6f);

	/// <summary>
	/// How fast the rig catches up sideways and in height (share of the gap per second).
	/// </summary>
	public float followSpeed = 8f;

	public float shakeTime = 0.3f;

	public float shakeStrength = 0.3f;

	private float shakeLeftTime;

	private Vector3 followPos;

	private bool isPlaced;

	private bool isFollow = true;

	void Awake()
	{
		Instance = this;
	}

	void LateUpdate()
	{
		if (isFollow)
		{
			Vector3 playerPos = PlayerController.Instance.transform.position;
			float y = GameData.Instance.isCameraFlowJump ? playerPos.y : GameData.Instance.CurRoadHeight;
			Vector3 targetPos = new Vector3(playerPos.x, y, playerPos.z) + offset;

			if (!isPlaced || GameData.Instance.isResetCameraAtOnce)
			{
				followPos = targetPos;
				isPlaced = true;
				GameData.Instance.isResetCameraAtOnce = false;
			}
			else
			{
				float t = followSpeed * Time.deltaTime;
				followPos = new Vector3(Mathf.Lerp(followPos.x, targetPos.x, t), Mathf.Lerp(followPos.y, targetPos.y, t), targetPos.z);
			}
		}

		Vector3 pos = followPos;
		if (shakeLeftTime > 0)
		{
			// The shake fades out over shakeTime.
			shakeLeftTime -= Time.deltaTime;
			pos += Random.insideUnitSphere * shakeStrength * Mathf.Clamp01(shakeLeftTime / shakeTime);
		}
		if (isPlaced)
		{
			transform.position = pos;
		}
	}

	/// <summary>
	/// 震屏: shakes the camera for shakeTime; a new shake starts over.
	/// </summary>
	public void ActiveShake()
	{
		shakeLeftTime = shakeTime;
	}

	/// <summary>
	/// 游戏胜利: the camera stops where it is and lets the player run on.
	/// </summary>
	public void Win()
	{
		isFollow = false;
		shakeLeftTime = 0;
	}
}
