/*
 * Keeps the HUD power and skill bars in step with GameData events. The handlers are subscribed on
 * enable, before the selected model's limits are loaded. Power updates clamp the value, resize the
 * bar and toggle the tired state when PlayerTiredPower is crossed. Skill updates fill the gauge
 * and light the skill particle when the gauge is full.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerInfo : MonoBehaviour {

	public static PlayerInfo Instance;

	float maxBarLength = 134;
	public tk2dSprite playerIcon;
	public tk2dSlicedSprite powerSlicedSprite;
	public tk2dSlicedSprite skillSlicedSprite;
	public EasyFontTextMesh powerCount;
	public EasyFontTextMesh skillCount;
	
	float countValue;
	float countSumValue;

	bool isEnergyCountDown = false;
	int selectedModelId;

	float maxPower;
	float maxSkill;

	[HideInInspector]
	public bool IsSkillActive = false;

	void OnEnable() {
		Instance = this;
		MonoSingletonBase<GameData>.Instance.PlayerPowerEvent += PlayerPowerCountChange;
		MonoSingletonBase<GameData>.Instance.PlayerDestroyEvent += PlayerDestroyCountChange;

		selectedModelId = PlayerData.Instance.GetSelectedModel();
		InitData(selectedModelId);
	}

	public void InitData(int modelId) {
		string skillName = PlayerData.Instance.GetPlayerSkillNameByModelId(modelId);
		int skillItemLevel = PlayerData.Instance.GetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill);
		
		// The skill lookup key is the skill name with its level appended, so level 2 adds "2" to
		// the name.
		string skillNameAndLevel = skillName + skillItemLevel;

		maxPower = ModelData.Instance.GetPower(modelId);
		maxSkill = PlayerSkillData.Instance.GetUseTime(skillNameAndLevel);
		IsSkillActive = false;

		playerIcon.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
	}

	void PlayerPowerCountChange(float power) {
		if(power > maxPower){
			power = maxPower;
		} else if(power < 0){
			power = 0;
		}

		// Width scales to 134, so power 50 of 100 gives 67; the height is fixed at 33.
		powerSlicedSprite.dimensions = new Vector2((power / maxPower) * maxBarLength, 33);

		powerCount.text = power + "/" + maxPower;

		//小于0不作处理
		if(power <= 0){
			return;
		}

		// The tired state changes only when PlayerTiredPower is crossed. Reaching it clears the
		// tired flag and the hurt effect, and dropping below sets them; both paths call ResumeRun
		// unless a skill run is going.
		if(MonoSingletonBase<GameData>.Instance.IsPlayerTired && power >= MonoSingletonBase<GameData>.Instance.PlayerTiredPower){
			HurtEffect.Instance.Stop();
			MonoSingletonBase<GameData>.Instance.IsPlayerTired = false;

			if(!MonoSingletonBase<GameData>.Instance.isSkillRun){
				PlayerController.Instance.ResumeRun();
			}
		} else if(!MonoSingletonBase<GameData>.Instance.IsPlayerTired && power < MonoSingletonBase<GameData>.Instance.PlayerTiredPower){
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CharacterPowerLower, selectedModelId);
			HurtEffect.Instance.Show();
			MonoSingletonBase<GameData>.Instance.IsPlayerTired = true;

			if(!MonoSingletonBase<GameData>.Instance.isSkillRun){
				PlayerController.Instance. ResumeRun();
			}
		}
	}

	void PlayerDestroyCountChange(float skill) {
		// A full gauge is capped at maxSkill and starts the particle. While IsSkillActive stays
		// true, any lower value stops and hides the particle again.
		if(skill >= maxSkill){
			skill = maxSkill;
			IsSkillActive = true;
			PlayerUI.Instance.OwnSkillParticle.gameObject.SetActive(true);
			PlayerUI.Instance.OwnSkillParticle.Play();
		} else {
			if(IsSkillActive){
				PlayerUI.Instance.OwnSkillParticle.Stop();
				PlayerUI.Instance.OwnSkillParticle.gameObject.SetActive(false);
			}
		}

		float ratio = skill / maxSkill;
		skillSlicedSprite.dimensions = new Vector2(ratio * maxBarLength, 30);
		skillCount.text = skill.ToString();
		// The clip rect moves down by the fill ratio, so a half-full gauge gives Rect(0, -0.5, 1,
		// 1).
		PlayerUI.Instance.OwnSkillItemData.ClippedSprite.ClipRect = new Rect(0, -ratio, 1, 1);
	}
}
