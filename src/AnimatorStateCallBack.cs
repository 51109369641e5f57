using UnityEngine;

/// <summary>
/// Script on a character's animator states. AnimatorManager.Init hands it the manager; it keeps the
/// manager's isJumping in step with the Jump state.
/// </summary>
public class AnimatorStateCallBack : StateMachineBehaviour
{
	[HideInInspector]
	public AnimatorManager animatorController;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.IsName("Jump"))
		{
			animatorController.isJumping = true;
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.IsName("Jump"))
		{
			animatorController.ResetState();
		}
	}
}
