using System;
using UnityEngine;

/// <summary>
/// The new-activity notice. Opening it records today's date as the last time the notice was seen.
/// </summary>
public class ActivityNoticeBox : UIBoxBase
{
	public override void Show()
	{
		PlayerData.Instance.SetLastActivityNoticeDate(DateTime.Now.ToString("yyyy-MM-dd"));
		PlayerData.Instance.SaveData();
		ShowDialog(UIBoxType.ActivityNoticeBox);
	}

	public override void Hide()
	{
		HideDialog(UIBoxType.ActivityNoticeBox);
	}

	public override void Back()
	{
		CloseBtOnClick();
	}
}
