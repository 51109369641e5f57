using UnityEngine;

/// <summary>
/// A step of the new player's guide, laid on the road by an item group. The runner's new-player
/// check (PlayerController.newPlayerGuideCheck, switched on only while the player is new) reaching
/// it has NewPlayerGuide pause the run and ask for guideType's swipe. From the first step on, the
/// runner takes no other swipe and the back key is off, until the swipe asked for by the step
/// marked dataIsLast ends the guide. Not tagged Item: the runner itself passes it by.
/// </summary>
public class NewPlayerGuideItem : ItemBase
{
	public GuideType guideType;

	/// <summary>
	/// Set by the group's entry ("@[dataIsLast]true") on the guide's last step.
	/// </summary>
	public bool dataIsLast;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject != PlayerController.Instance.newPlayerGuideCheck)
		{
			return;
		}
		PlayerController.Instance.isCanTouch = false;
		GameBackClickManage.Instance.AndroidBackKeyEnable = false;
		NewPlayerGuide.Instance.isFinishNewPlayerGuide = dataIsLast;
		NewPlayerGuide.Instance.Show(guideType);
	}

	public override void Reset()
	{
		dataIsLast = false;
		base.Reset();
	}
}
