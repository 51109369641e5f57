using UnityEngine;

/// <summary>
/// Raises AndroidBackKeyEvent when the device back key is pressed, unless a box has turned
/// receiving it off.
/// </summary>
public class PublicSceneObject : MonoBehaviour
{
	public delegate void AndroidBackKeyHandler();
	public static event AndroidBackKeyHandler AndroidBackKeyEvent;
	public static bool IsReceiveAndroidBackKeyEvent = true;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && IsReceiveAndroidBackKeyEvent && AndroidBackKeyEvent != null)
		{
			AndroidBackKeyEvent();
		}
	}
}
