using UnityEngine;
using DG.Tweening;

/// <summary>
/// A character's skills: one CommonSkillItem row for each shared skill and the character's own
/// skill in PlayerOwnSkill. The rows are children of SkillList named after their SkillItemType.
/// </summary>
public class PlayerSkillBox : UIBoxBase
{
	public static PlayerSkillBox Instance;

	public Transform SkillList;
	public PlayerOwnSkill ownSkill;

	float playTime = 0.4f;
	Vector3 hidePos = new Vector3(0, 1000, 0);

	/// <summary>
	/// The shared skills, each with its own row.
	/// </summary>
	PlayerData.SkillItemType[] commonSkills = new PlayerData.SkillItemType[]
	{
		PlayerData.SkillItemType.Magnet,
		PlayerData.SkillItemType.Invincible,
		PlayerData.SkillItemType.GoldenBottle,
		PlayerData.SkillItemType.RedBottle
	};

	public override void Init()
	{
		Instance = this;
		ownSkill.Init();
	}

	/// <summary>
	/// Called before Show with the hero's state id (id * 100 + level).
	/// </summary>
	public void InitData(int modelId)
	{
		for (int i = 0; i < commonSkills.Length; i++)
		{
			SkillList.FindChild(commonSkills[i].ToString()).GetComponent<CommonSkillItem>().Init(modelId, commonSkills[i]);
		}
		ownSkill.InitData(modelId);
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		DOTween.Kill(transform, false);
		if (QualitySetting.IsHighQuality)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.localScale = Vector3.one;
			transform.localPosition = hidePos;
			transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
		}
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.PlayerSkillBox, 0f, 0.5f);
	}

	public override void Hide()
	{
		DOTween.Kill(transform, false);
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
		UIController.Instance.Hide(UIBoxType.PlayerSkillBox);
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.PlayerSkillBox, 0f);
		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
	}

	public override void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}

	void HideCallBack()
	{
		gameObject.SetActive(false);
	}

	void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
}
