using UnityEngine;

/// <summary>
/// A menu box. UIController records the box that was current as preBoxType when it shows one.
/// </summary>
public class UIBoxBase : MonoBehaviour
{
	[HideInInspector]
	public UIBoxType preBoxType;

	public virtual void Init()
	{
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void Back()
	{
		Hide();
	}
}
