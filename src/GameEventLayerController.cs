/*
 * Lets only one input layer receive touches at a time by giving the UI camera and the dialog
 * camera the same single-layer raycast mask.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUICamera))]
public class GameEventLayerController : MonoSingletonBase<GameEventLayerController>
{
	public tk2dUICamera UICamera;

	public tk2dUICamera DialogCamera;

	[HideInInspector]
	public GameEventLayer curGameEventLayer;

	public override void Init()
	{
	}

	public void SetEventLayer(GameEventLayer layer)
	{
		// Cameras are looked up on first use: the UI camera from this object, which
		// RequireComponent ensures has one, and the dialog camera from a scene object named
		// DialogCamera.
		if (UICamera == null)
		{
			UICamera = GetComponent<tk2dUICamera>();
		}
		if (DialogCamera == null)
		{
			DialogCamera = GameObject.Find("DialogCamera").GetComponent<tk2dUICamera>();
		}
		curGameEventLayer = layer;
		// Each mask sets exactly one bit, for layers 5, 12, 13, 14, 15 and 18; Nothing uses 0, so
		// no layer is hit.
		switch (layer)
		{
		case GameEventLayer.Nothing:
			UICamera.AssignRaycastLayerMask(0);
			DialogCamera.AssignRaycastLayerMask(0);
			break;
		case GameEventLayer.UI:
			UICamera.AssignRaycastLayerMask(32);
			DialogCamera.AssignRaycastLayerMask(32);
			break;
		case GameEventLayer.Dialog:
			UICamera.AssignRaycastLayerMask(4096);
			DialogCamera.AssignRaycastLayerMask(4096);
			break;
		case GameEventLayer.SecondDialog:
			UICamera.AssignRaycastLayerMask(8192);
			DialogCamera.AssignRaycastLayerMask(8192);
			break;
		case GameEventLayer.ThirdDialog:
			UICamera.AssignRaycastLayerMask(16384);
			DialogCamera.AssignRaycastLayerMask(16384);
			break;
		case GameEventLayer.ForthDialog:
			UICamera.AssignRaycastLayerMask(32768);
			DialogCamera.AssignRaycastLayerMask(32768);
			break;
		case GameEventLayer.GuideLayer:
			UICamera.AssignRaycastLayerMask(262144);
			DialogCamera.AssignRaycastLayerMask(262144);
			break;
		}
	}
}
