using UnityEngine;
using DG.Tweening;

/// <summary>
/// 角色相机: on the player camera. On a win it zooms in on the player (镜头拉近).
/// </summary>
public class CameraController : MonoBehaviour
{
	public static CameraController Instance;

	public float winFieldOfView = 30f;

	public float winZoomTime = 1.5f;

	private Camera playerCamera;

	void Awake()
	{
		Instance = this;
		playerCamera = GetComponent<Camera>();
	}

	/// <summary>
	/// 镜头拉近
	/// </summary>
	public void Win()
	{
		DOTween.To(() => playerCamera.fieldOfView, x => playerCamera.fieldOfView = x, winFieldOfView, winZoomTime);
	}
}
