/*
 * Turns gameplay events into Animator parameter changes: each public method sets the triggers,
 * bools and floats (RunSpeed, RandomValue, the fly and dead flags) that the controller's
 * transitions read. Init must run before any other method, because it caches the Animator, gives
 * itself to every AnimatorStateCallBack behaviour and can subscribe to the pause events of both
 * games, which freeze or resume playback through SetSpeed. Turn and kick methods first clear
 * pending turn and kick triggers and the JumpToTurn and RollToTurn flags, so a stale trigger
 * cannot fire later. Player and game state are read from the GameData singleton.
 */
using UnityEngine;
using System.Collections;

public class AnimatorManager : MonoBehaviour
{

	[HideInInspector]
	public PlayerController playerController;

	private Animator anim;
	private AnimatorStateInfo animState;

	private CharacterController character;

	public bool isJumping = false;

	private Vector3 moveDelta = Vector3.zero;

	public bool canDoLittleAction = true; // 是否播放小板凳

	/// <summary>
	/// When isGameStateEffect is true, pause changes in both games drive the animation speed;
	/// calling Init twice with true subscribes each handler twice.
	/// </summary>
	public void Init(bool isGameStateEffect = false)
	{
		if(isGameStateEffect)
		{
			MonoSingletonBase<GameData>.Instance.GameStateChangeEvent += GameStateChange;
			MonoSingletonBase<SpaceGameData>.Instance.SpaceGameStateChangeEvent += SpaceGameStateChange;
		}


		anim = GetComponent<Animator>();
		
		// State machine behaviours get a back-reference here so their callbacks can reach this
		// manager.
		AnimatorStateCallBack[] stateCallBack = anim.GetBehaviours<AnimatorStateCallBack>();
		foreach (var sc in stateCallBack)
		{
			sc.animatorController = this;
		}
	}

	public void Idle()
	{
	}

	public void NormalRun()
	{
		ResetFlyLeftRight();
		anim.SetFloat("RunSpeed", 0);
		anim.SetBool("IsDead", false);
	}

	public void ResumeRun()
	{
		// RunSpeed 3 means skill run, 2 tired and 0 normal, while SpeedUp uses 1; if both skill
		// and tired flags are set, skill run wins.
		if(MonoSingletonBase<GameData>.Instance.isSkillRun)
		{
			anim.SetFloat("RunSpeed", 3);
		}
		else if(MonoSingletonBase<GameData>.Instance.IsPlayerTired)
		{
			anim.SetFloat("RunSpeed", 2);
		}
		else
		{
			anim.SetFloat("RunSpeed", 0);
		}
	}

	public void StartRun()
	{
		anim.SetTrigger("RunTrigger");
	}

	public void SpeedUp()
	{
		anim.SetFloat("RunSpeed", 1);
	}

	public void SkillRun()
	{
		anim.SetFloat("RunSpeed", 3);
	}

	public void TurnLeft()
	{
		ResetFlyLeftRight();
		ResetLeftRigth();
		SetRollToTurn();
		SetJumpToTurn();
		anim.SetTrigger("TurnLeftTrigger");
	}

	public void TurnRight()
	{
		ResetFlyLeftRight();
		ResetLeftRigth();
		SetRollToTurn();
		SetJumpToTurn();
		anim.SetTrigger("TurnRightTrigger");
	}

	public void KickLeft()
	{
		ResetLeftRigth();

		// Random.Range with int arguments excludes the maximum, so RandomValue becomes 0 or 1 and
		// picks one of two animation variants.
		anim.SetFloat("RandomValue", Random.Range(0, 2));
		anim.SetTrigger("KickLeftTrigger");
	}

	public void KickRight()
	{
		ResetLeftRigth();
		anim.SetFloat("RandomValue", Random.Range(0, 2));
		anim.SetTrigger("KickRightTrigger");
	}
	
	public void StartFlyLeft()
	{
		anim.SetBool("IsFlyLeft", true);
		anim.SetBool("IsFlyBreak", false);
	}

	/// <summary>
	/// AfterFly uses RandomValue 0 and EndFly uses 1, so one set of fly-exit transitions can choose
	/// between the two endings.
	/// </summary>
	public void AfterFlyLeft()
	{
		anim.SetFloat("RandomValue", 0);
		anim.SetBool("IsFlyLeft", false);
		anim.SetBool("IsFlyBreak", false);
	}

	public void FlyLeftBreak()
	{
		anim.SetBool("IsFlyLeft", false);
		anim.SetBool("IsFlyBreak", true);
	}

	public void FlyRightBreak()
	{
		anim.SetBool("IsFlyRight", false);
		anim.SetBool("IsFlyBreak", true);
	}

	public void EndFlyLeft()
	{
		anim.SetFloat("RandomValue", 1);
		anim.SetBool("IsFlyLeft", false);
		anim.SetBool("IsFlyBreak", false);
	}

	public void StartFlyRight()
	{
		anim.SetBool("IsFlyRight", true);
		anim.SetBool("IsFlyBreak", false);
	}

	public void AfterFlyRight()
	{
		anim.SetFloat("RandomValue", 0);
		anim.SetBool("IsFlyRight", false);
		anim.SetBool("IsFlyBreak", false);
	}

	public void EndFlyRight()
	{
		anim.SetFloat("RandomValue", 1);
		anim.SetBool("IsFlyRight", false);
		anim.SetBool("IsFlyBreak", false);
	}

	public void SetJumpToTurn()
	{
		// Only set while the player is in Jump and layer 0's current state is past 0.7 normalized
		// time, so 0.75 sets JumpToTurn and 0.5 does not.
		animState = anim.GetCurrentAnimatorStateInfo(0);
		if(MonoSingletonBase<GameData>.Instance.CurPlayerState == PlayerState.Jump && animState.normalizedTime > 0.7f)
		{
			anim.SetBool("JumpToTurn", true);
		}
	}

	public void SetRollToTurn()
	{
		animState = anim.GetCurrentAnimatorStateInfo(0);
		if(MonoSingletonBase<GameData>.Instance.CurPlayerState == PlayerState.Roll && animState.normalizedTime > 0.6f)
		{
			anim.SetBool("RollToTurn", true);
		}
	}

	public void Win()
	{
		anim.SetTrigger("WinTrigger");
	}

	public void NormalDead()
	{
		// NormalDead uses RandomValue 0 and TireDead uses 1 to pick the death animation; NormalRun
		// clears IsDead again.
		anim.SetFloat("RandomValue", 0);
		anim.SetBool("IsDead", true);
	}

	public void TireDead()
	{
		anim.SetFloat("RandomValue", 1);
		anim.SetBool("IsDead", true);
	}

	public void SpaceFly()
	{
		anim.SetTrigger("SpaceFlyTrigger");
	}

	public void Show()
	{
		anim.SetFloat("RandomValue", Random.Range(0, 2));
		anim.SetTrigger("ShowTrigger");
	}

	public void Opening()
	{
		anim.SetTrigger("OpeningTrigger");
	}

	public void Roll()
	{
		anim.SetFloat("RandomValue", Random.Range(0, 2));
		anim.SetTrigger("RollTrigger");
	}

	public void Jump()
	{
		anim.SetFloat("RandomValue", Random.Range(0, 2));
		anim.SetTrigger("JumpTrigger");
	}

	public void ShowSkill()
	{
		anim.SetBool("IsSkill", true);
	}

	public void HideSkill()
	{
		anim.SetBool("IsSkill", false);
	}

	#region Motion

	public void LittleAction()
	{
		// Plays only while the run has started and the player is running, not won, not paused and
		// not invincible, and only if canDoLittleAction is set.
		if(!canDoLittleAction || !MonoSingletonBase<GameData>.Instance.isStartRun || MonoSingletonBase<GameData>.Instance.isWin || MonoSingletonBase<GameData>.Instance.IsPause || MonoSingletonBase<GameData>.Instance.CurPlayerState != PlayerState.Running || MonoSingletonBase<GameData>.Instance.isInvincible) return;
		anim.SetTrigger("LittleActionTrigger");
	}

	#endregion

	#region other
	
	
	public void ResetState()
	{
		isJumping = false;
	}

	public void ResetTriggle()
	{
		ResetLeftRigth();
		
		// Besides the turn and kick triggers, a queued jump is also dropped.
		anim.ResetTrigger("JumpTrigger");
	}

	public void ResetFlyLeftRight()
	{
		anim.SetBool("IsFlyRight", false);
		anim.SetBool("IsFlyLeft", false);
	}

	public void ResetLeftRigth()
	{
		anim.ResetTrigger("TurnRightTrigger");
		anim.ResetTrigger("TurnLeftTrigger");
		anim.ResetTrigger("KickRightTrigger");
		anim.ResetTrigger("KickLeftTrigger");
		anim.SetBool("JumpToTurn", false);
		anim.SetBool("RollToTurn", false);
	}
	
	public void SetSpeed(float speed)
	{
		// 0 freezes the Animator and 1 restores normal playback.
		anim.speed = speed;
	}
	#endregion
	
	/// <summary>
	/// Counts down time only on unpaused frames, so a pause stretches the wait, then writes value
	/// to the float parameter key.
	/// </summary>
	private IEnumerator ResetFloatValue(string key, float value, float time)
	{
		while (time > 0)
		{
			while (MonoSingletonBase<GameData>.Instance.IsPause)
			{
				yield return 0;
			}
			time -= Time.deltaTime;
			yield return 0;
		}
		anim.SetFloat(key, value);
	}
	
	private IEnumerator ResetBoolValue(string key, bool value, float time)
	{
		while (time > 0)
		{
			while (MonoSingletonBase<GameData>.Instance.IsPause)
			{
				yield return 0;
			}
			time -= Time.deltaTime;
			yield return 0;
		}
		anim.SetBool(key, value);
	}

	public void RandomShowLittleAction()
	{
		// Calls LittleAction by name at once and then every 2 seconds, and its guard decides
		// whether anything plays; renaming LittleAction would break this string.
		InvokeRepeating("LittleAction", 0.0f, 2.0f);
	}

	private void GameStateChange(bool isGamePause, bool isGameEnd)
	{
		if(isGamePause)
		{
			SetSpeed(0);
		}
		else
		{
			SetSpeed(1);
		}
	}

	/// <summary>
	/// Besides freezing the animation, a space-game pause also stops the background and flight
	/// particle effects, and resuming plays them again.
	/// </summary>
	private void SpaceGameStateChange(bool isGamePause)
	{
		if(isGamePause)
		{
			SetSpeed(0);
			MonoSingletonBase<SpaceGameData>.Instance.StopBackgroundPS();
			SpacePlayerController.Instance.StopFeiXingParticle();
		}
		else
		{
			SetSpeed(1);
			MonoSingletonBase<SpaceGameData>.Instance.PlayBackgroundPS();
			SpacePlayerController.Instance.PlayFeiXingParticle();
		}
	}
}
