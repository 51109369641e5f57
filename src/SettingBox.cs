using UnityEngine;

/// <summary>
/// The settings dialog. Its one button opens the redeem-code box over it; that box hands input
/// back to the dialog layer when it closes.
/// </summary>
public class SettingBox : UIBoxBase
{
	public override void Show()
	{
		ShowDialog(UIBoxType.SettingBox);
	}

	public override void Hide()
	{
		HideDialog(UIBoxType.SettingBox);
	}

	public override void Back()
	{
		CloseBtOnClick();
	}

	void KeyConversionBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		UIController.Instance.Show(UIBoxType.KeyConversionBox);
	}
}
