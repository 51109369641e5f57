/*
 * Switches which layer the two tk2d UI cameras raycast against, so that only buttons on one UI
 * layer receive input at a time. UIController calls it each time a box opens, and SetEventLayer
 * records the choice in curUIEventLayer and gives both cameras the same mask.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUICamera))]
public class UIEventLayerController : MonoSingletonBase<UIEventLayerController>
{
    public tk2dUICamera UICamera;
    public tk2dUICamera DialogCamera;
    [HideInInspector]
    public UIEventLayer curUIEventLayer;

    public override void Init()
    {
        
    }

    public void SetEventLayer(UIEventLayer layer)
    {
        // UICamera falls back to this object's tk2dUICamera and then to the one on the object
        // named DialogCamera. DialogCamera has no fallback and must be assigned.
        if (UICamera == null)
        {
            UICamera = GetComponent<tk2dUICamera>();
        }
        if (UICamera == null)
        {
            UICamera = GameObject.Find("DialogCamera").GetComponent<tk2dUICamera>();
        }
        curUIEventLayer = layer;
        switch (layer)
        {
            // A mask of 0 blocks all hits and -1 sets every bit. Each other case sets one bit:
            // Dialog, for example, is 1 << 12 = 4096, so only layer 12 is hit.
            case UIEventLayer.Nothing:
                UICamera.AssignRaycastLayerMask(0);
                DialogCamera.AssignRaycastLayerMask(0);
                break;
            case UIEventLayer.EveryThing:
                UICamera.AssignRaycastLayerMask(-1);
                DialogCamera.AssignRaycastLayerMask(-1);
                break;
            case UIEventLayer.UI:
                UICamera.AssignRaycastLayerMask(1 << 5);
                DialogCamera.AssignRaycastLayerMask(1 << 5);
                break;
            case UIEventLayer.Dialog:
                UICamera.AssignRaycastLayerMask(1 << 12);
                DialogCamera.AssignRaycastLayerMask(1 << 12);
                break;
            case UIEventLayer.SecondDialog:
                UICamera.AssignRaycastLayerMask(1 << 13);
                DialogCamera.AssignRaycastLayerMask(1 << 13);
                break;
            case UIEventLayer.ThirdDialog:
                UICamera.AssignRaycastLayerMask(1 << 14);
                DialogCamera.AssignRaycastLayerMask(1 << 14);
                break;
            case UIEventLayer.FourthDialog:
                UICamera.AssignRaycastLayerMask(1 << 15);
                DialogCamera.AssignRaycastLayerMask(1 << 15);
                break;
        }
    }
}
