using UnityEngine;

/// <summary>
/// Lists today's daily achievements and the current total stage, one AchievementItem row each, and
/// hands out the rewards of finished ones and of a fully claimed set.
/// </summary>
public class AchievementBox : UIBoxBase
{
	public static AchievementBox Instance;

	public Transform MeiRiListTran;
	public Transform TotalListTran;
	public EasyFontTextMesh MeiRiAllFinishText;
	public GameObject MeiRiAllFinishBtn;
	public EasyFontTextMesh TotalAllFinishText;
	public GameObject TotalAllFinishBtn;

	UnityEngine.Object AchievementItemObj;

	/// <summary>
	/// Rows stack downwards from their list's origin, this far apart.
	/// </summary>
	float itemSpace = 90f;

	public override void Init()
	{
		Instance = this;
		if (AchievementItemObj == null)
		{
			AchievementItemObj = Resources.Load("UIScene/AchievementItem");
		}
	}

	/// <summary>
	/// The count on the hero screen's badge: every reward that can be claimed now.
	/// </summary>
	public int GetTotalAchieveCount()
	{
		return AchievementCheckManage.Instance.GetCanGetCount();
	}

	public override void Show()
	{
		ShowDialog(UIBoxType.AchievementBox);
		RefreshList();
	}

	public override void Hide()
	{
		HideDialog(UIBoxType.AchievementBox);
		// The all-finish claims change the count without going through PlayerData's notification.
		ModelBox.Instance.ShowTotalAchieveCount();
	}

	public override void Back()
	{
		CloseBtOnClick();
	}

	/// <summary>
	/// Grants a finished achievement's reward, marks it claimed and saves.
	/// </summary>
	public void GetAward(bool isMeiRi, int index)
	{
		if (!AchievementCheckManage.Instance.IsCanGet(isMeiRi, index))
			return;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		int id = AchievementCheckManage.Instance.GetIds(isMeiRi)[index];
		PlayerData.Instance.AddItemNum(AchievementData.Instance.GetRewardType(id), AchievementData.Instance.GetRewardCount(id));
		if (isMeiRi)
		{
			PlayerData.Instance.AddMeiRiAlreadyGet(id);
		}
		else
		{
			PlayerData.Instance.AddTotalAlreadyGet(id);
			PlayerData.Instance.SetTotalAlreadyGetNoRemove(ConvertTool.AnyTypeArrayAddItem(PlayerData.Instance.GetTotalAlreadyGetNoRemove(), id));
		}
		PlayerData.Instance.SaveData();
		RefreshList();
	}

	void MeiRiAllFinishBtnOnClick()
	{
		if (!AchievementCheckManage.Instance.IsMeiRiAllFinishCanGet())
			return;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		AddAwards(PlayerData.Instance.GetMeiRiAllFinishAwardType(), PlayerData.Instance.GetMeiRiAllFinishAwardNum());
		PlayerData.Instance.SetMeiRiAllFinishAwardAlreadyGet(1);
		PlayerData.Instance.SaveData();
		RefreshList();
	}

	/// <summary>
	/// Claiming the stage award makes PlayerData start the next total stage, if there is one.
	/// </summary>
	void TotalAllFinishBtnOnClick()
	{
		if (!AchievementCheckManage.Instance.IsTotalAllFinishCanGet())
			return;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		AddAwards(PlayerData.Instance.GetTotalAllFinishAwardType(), PlayerData.Instance.GetTotalAllFinishAwardNum());
		PlayerData.Instance.SetCurTotalAllFinishAwardAlreayGet(1);
		PlayerData.Instance.SaveData();
		RefreshList();
	}

	void AddAwards(int[] types, int[] nums)
	{
		for (int i = 0; i < types.Length; i++)
		{
			PlayerData.Instance.AddItemNum((PlayerData.ItemType)types[i], nums[i]);
		}
	}

	void RefreshList()
	{
		SetItems(MeiRiListTran, true);
		SetItems(TotalListTran, false);
		MeiRiAllFinishText.text = GetAwardText(PlayerData.Instance.GetMeiRiAllFinishAwardType(), PlayerData.Instance.GetMeiRiAllFinishAwardNum());
		MeiRiAllFinishBtn.SetActive(AchievementCheckManage.Instance.IsMeiRiAllFinishCanGet());
		TotalAllFinishText.text = GetAwardText(PlayerData.Instance.GetTotalAllFinishAwardType(), PlayerData.Instance.GetTotalAllFinishAwardNum());
		TotalAllFinishBtn.SetActive(AchievementCheckManage.Instance.IsTotalAllFinishCanGet());
	}

	/// <summary>
	/// Rows are named AchievementItem1..N and kept between openings; rows beyond the list's
	/// length are hidden.
	/// </summary>
	void SetItems(Transform listTran, bool isMeiRi)
	{
		int count = AchievementCheckManage.Instance.GetIds(isMeiRi).Length;
		for (int i = 0; i < count; i++)
		{
			Transform itemTran = listTran.FindChild("AchievementItem" + (i + 1));
			if (itemTran == null)
			{
				GameObject go = Instantiate(AchievementItemObj) as GameObject;
				itemTran = go.transform;
				itemTran.parent = listTran;
				itemTran.name = "AchievementItem" + (i + 1);
				itemTran.localScale = Vector3.one;
				itemTran.localPosition = new Vector3(0, -i * itemSpace, 0);
			}
			itemTran.gameObject.SetActive(true);
			itemTran.GetComponent<AchievementItem>().Init(isMeiRi, i);
		}
		for (int i = count; i < listTran.childCount; i++)
		{
			listTran.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// "全部完成奖励: 金币X500 宝石X3", with the item names from RewardData.
	/// </summary>
	string GetAwardText(int[] types, int[] nums)
	{
		string text = "全部完成奖励:";
		for (int i = 0; i < types.Length; i++)
		{
			PlayerData.ItemType itemType = (PlayerData.ItemType)types[i];
			text += " " + RewardData.Instance.GetName(RewardData.Instance.GetIdByItemType(itemType)) + "X" + nums[i];
		}
		return text;
	}
}
