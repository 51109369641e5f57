/*
 * Starts and stops the particle effects attached to the player, each held in its own
 * inspector-assigned field and chosen by a PlayerParticleType value. ShowPlayerParticle activates
 * a system's GameObject and plays it; StopPlayerParticle stops it and deactivates it again, so the
 * active flag and playback state change together. StopPlayerAllParticle ends a fixed set of
 * long-running effects that are still playing, and for two of them also tells PlayerController to
 * end the matching gameplay effect. Values without a case in a switch are ignored.
 */
using UnityEngine;

public class PlayerParticleManager : MonoBehaviour
{
	/// <summary>
	/// Every field must be wired in the inspector; each switch case reaches its field without a
	/// null check.
	/// </summary>
	public ParticleSystem GetCoinParticle;

	public ParticleSystem GetPropParticle;

	public ParticleSystem GetScoreParticle;

	public ParticleSystem ProtectShieldParticle;

	public ParticleSystem MagnetParticle;

	public ParticleSystem SpeedUpParticle;

	public ParticleSystem InvincibleParticle;

	public ParticleSystem RollParticle;

	public ParticleSystem PhysicalPowerParticle;

	public ParticleSystem FullPowerParticle;

	public ParticleSystem XieTuiParticle;

	public ParticleSystem FlyParticle;

	public ParticleSystem XuZhiYiSkillParticle;

	public ParticleSystem ZhangXiaoJiaoSkillParticle;

	public ParticleSystem LanFeiSkillParticle;

	public ParticleSystem AiMaSkillParticle;

	public ParticleSystem XiaoBaiSkillParticle;

	public ParticleSystem DuoDuoSkillParticle;

	public ParticleSystem DuXiaoLaSkillParticle;

	public ParticleSystem DeadSkillParticle;

	public ParticleSystem TakePhotoParticle;

	public ParticleSystem GetBottleParticle;

	public ParticleSystem XunYunParticle;

	public ParticleSystem JLKJParticle;

	/// <summary>
	/// A value with no case here falls through silently, so a new PlayerParticleType needs a case
	/// here and in StopPlayerParticle.
	/// </summary>
	public void ShowPlayerParticle(PlayerParticleType type)
	{
		switch (type)
		{
		// GetCoin, GetProp, GetScore, Roll, PhysicalPower, XieTui, TakePhoto, GetBottle, XunYun
		// and JLKJParticle are never touched by StopPlayerAllParticle, so each keeps its
		// GameObject active after playing until StopPlayerParticle is called for it.
		case PlayerParticleType.GetCoin:
			// The GameObject is switched on before Play because a particle system on an inactive
			// object does not emit; StopPlayerParticle switches it off again.
			GetCoinParticle.gameObject.SetActive(true);
			GetCoinParticle.Play();
			break;
		case PlayerParticleType.GetProp:
			GetPropParticle.gameObject.SetActive(true);
			GetPropParticle.Play();
			break;
		case PlayerParticleType.GetScore:
			GetScoreParticle.gameObject.SetActive(true);
			GetScoreParticle.Play();
			break;
		// ProtectShield, Magnet, SpeedUp, Invincible and FullPower are among the effects
		// StopPlayerAllParticle checks, so one started here stays on until that call or a direct
		// StopPlayerParticle.
		case PlayerParticleType.ProtectShield:
			ProtectShieldParticle.gameObject.SetActive(true);
			ProtectShieldParticle.Play();
			break;
		case PlayerParticleType.Magnet:
			MagnetParticle.gameObject.SetActive(true);
			MagnetParticle.Play();
			break;
		case PlayerParticleType.SpeedUp:
			SpeedUpParticle.gameObject.SetActive(true);
			SpeedUpParticle.Play();
			break;
		case PlayerParticleType.Invincible:
			InvincibleParticle.gameObject.SetActive(true);
			InvincibleParticle.Play();
			break;
		case PlayerParticleType.Roll:
			RollParticle.gameObject.SetActive(true);
			RollParticle.Play();
			break;
		case PlayerParticleType.PhysicalPower:
			PhysicalPowerParticle.gameObject.SetActive(true);
			PhysicalPowerParticle.Play();
			break;
		case PlayerParticleType.FullPower:
			FullPowerParticle.gameObject.SetActive(true);
			FullPowerParticle.Play();
			break;
		case PlayerParticleType.XieTui:
			XieTuiParticle.gameObject.SetActive(true);
			XieTuiParticle.Play();
			break;
		// Fly is also ended by StopPlayerAllParticle.
		case PlayerParticleType.Fly:
			FlyParticle.gameObject.SetActive(true);
			FlyParticle.Play();
			break;
		// Of the character skill effects, only ZhangXiaoJiao, LanFei and XiaoBai are ended by
		// StopPlayerAllParticle; XuZhiYi, AiMa, DuoDuo, DuXiaoLa and DeadSkill are ended in this
		// class only through StopPlayerParticle.
		case PlayerParticleType.XuZhiYiSkill:
			XuZhiYiSkillParticle.gameObject.SetActive(true);
			XuZhiYiSkillParticle.Play();
			break;
		case PlayerParticleType.ZhangXiaoJiaoSkill:
			ZhangXiaoJiaoSkillParticle.gameObject.SetActive(true);
			ZhangXiaoJiaoSkillParticle.Play();
			break;
		case PlayerParticleType.LanFeiSkill:
			LanFeiSkillParticle.gameObject.SetActive(true);
			LanFeiSkillParticle.Play();
			break;
		case PlayerParticleType.AiMaSkill:
			AiMaSkillParticle.gameObject.SetActive(true);
			AiMaSkillParticle.Play();
			break;
		case PlayerParticleType.XiaoBaiSkill:
			XiaoBaiSkillParticle.gameObject.SetActive(true);
			XiaoBaiSkillParticle.Play();
			break;
		case PlayerParticleType.DuoDuoSkill:
			DuoDuoSkillParticle.gameObject.SetActive(true);
			DuoDuoSkillParticle.Play();
			break;
		case PlayerParticleType.DuXiaoLaSkill:
			DuXiaoLaSkillParticle.gameObject.SetActive(true);
			DuXiaoLaSkillParticle.Play();
			break;
		case PlayerParticleType.DeadSkill:
			DeadSkillParticle.gameObject.SetActive(true);
			DeadSkillParticle.Play();
			break;
		case PlayerParticleType.TakePhoto:
			TakePhotoParticle.gameObject.SetActive(true);
			TakePhotoParticle.Play();
			break;
		case PlayerParticleType.GetBottle:
			GetBottleParticle.gameObject.SetActive(true);
			GetBottleParticle.Play();
			break;
		case PlayerParticleType.XunYun:
			XunYunParticle.gameObject.SetActive(true);
			XunYunParticle.Play();
			break;
		// The enum member carries the Particle suffix while the field does not; both refer to the
		// same effect.
		case PlayerParticleType.JLKJParticle:
			JLKJParticle.gameObject.SetActive(true);
			JLKJParticle.Play();
			break;
		}
	}

	/// <summary>
	/// Each check reads isPlaying first, so only running effects are stopped. A system that has
	/// already played to its end reports false and keeps its GameObject active.
	/// </summary>
	public void StopPlayerAllParticle()
	{
		if (FlyParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.Fly);
		}
		if (SpeedUpParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.SpeedUp);
		}
		if (InvincibleParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.Invincible);
		}
		// Magnet and FullPower also end their gameplay side in PlayerController, so the visual and
		// the effect stop together. This happens only if the particle is still playing at the time
		// of the call.
		if (MagnetParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.Magnet);
			PlayerController.Instance.StopMagnetCheck();
		}
		if (FullPowerParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.FullPower);
			PlayerController.Instance.StopFullPower();
		}
		if (ProtectShieldParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.ProtectShield);
		}
		if (ZhangXiaoJiaoSkillParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.ZhangXiaoJiaoSkill);
		}
		if (LanFeiSkillParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.LanFeiSkill);
		}
		if (XiaoBaiSkillParticle.isPlaying)
		{
			StopPlayerParticle(PlayerParticleType.XiaoBaiSkill);
		}
	}

	/// <summary>
	/// Stop is followed at once by deactivation, so particles still alive vanish immediately rather
	/// than fading out. Calling this for an effect that is not playing has no visible result.
	/// </summary>
	public void StopPlayerParticle(PlayerParticleType type)
	{
		switch (type)
		{
		case PlayerParticleType.GetCoin:
			GetCoinParticle.Stop();
			GetCoinParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.GetProp:
			GetPropParticle.Stop();
			GetPropParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.GetScore:
			GetScoreParticle.Stop();
			GetScoreParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.ProtectShield:
			ProtectShieldParticle.Stop();
			ProtectShieldParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.Magnet:
			MagnetParticle.Stop();
			MagnetParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.SpeedUp:
			SpeedUpParticle.Stop();
			SpeedUpParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.Invincible:
			InvincibleParticle.Stop();
			InvincibleParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.Roll:
			RollParticle.Stop();
			RollParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.PhysicalPower:
			PhysicalPowerParticle.Stop();
			PhysicalPowerParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.FullPower:
			FullPowerParticle.Stop();
			FullPowerParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.XieTui:
			XieTuiParticle.Stop();
			XieTuiParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.Fly:
			FlyParticle.Stop();
			FlyParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.XuZhiYiSkill:
			XuZhiYiSkillParticle.Stop();
			XuZhiYiSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.ZhangXiaoJiaoSkill:
			ZhangXiaoJiaoSkillParticle.Stop();
			ZhangXiaoJiaoSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.LanFeiSkill:
			LanFeiSkillParticle.Stop();
			LanFeiSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.AiMaSkill:
			AiMaSkillParticle.Stop();
			AiMaSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.XiaoBaiSkill:
			XiaoBaiSkillParticle.Stop();
			XiaoBaiSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.DuoDuoSkill:
			DuoDuoSkillParticle.Stop();
			DuoDuoSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.DuXiaoLaSkill:
			DuXiaoLaSkillParticle.Stop();
			DuXiaoLaSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.DeadSkill:
			DeadSkillParticle.Stop();
			DeadSkillParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.GetBottle:
			GetBottleParticle.Stop();
			GetBottleParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.TakePhoto:
			TakePhotoParticle.Stop();
			TakePhotoParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.XunYun:
			XunYunParticle.Stop();
			XunYunParticle.gameObject.SetActive(false);
			break;
		case PlayerParticleType.JLKJParticle:
			JLKJParticle.Stop();
			JLKJParticle.gameObject.SetActive(false);
			break;
		}
	}
}
