/*
 * Maps the device back key, which Unity reports as Escape, to whichever dialog CurType names, and
 * saves player data when the app pauses or this component is disabled. Other code keeps CurType
 * pointing at the open dialog and switches AndroidBackKeyEnable; Update checks both each frame.
 */
using UnityEngine;

public class GameBackClickManage : MonoBehaviour
{
	[HideInInspector]
	public static GameBackClickManage Instance;

	/// <summary>
	/// While false, Escape presses are ignored; Init clears it, so the key does nothing until other
	/// code sets it.
	/// </summary>
	public bool AndroidBackKeyEnable;

	public GameDialogType CurType;

	public GameDialogType PreType;

	/// <summary>
	/// Assigns the static Instance, so this must run before anything reads
	/// GameBackClickManage.Instance.
	/// </summary>
	public void Init()
	{
		Instance = this;
		CurType = GameDialogType.Game;
		PreType = GameDialogType.GamePauseBox;
		AndroidBackKeyEnable = false;
	}

	public void AndroidBackOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		// Game means no dialog is open, so back opens the pause box instead. RebornBox also counts
		// the run as lost, and ModelBox also hides the money box. Values with no case still play
		// the click sound but change nothing.
		switch (CurType)
		{
		case GameDialogType.Game:
			PauseBox.Instance.Show();
			break;
		case GameDialogType.GameQuitBox:
			QuitGameBox.Instance.Back();
			break;
		case GameDialogType.GamePauseBox:
			PauseBox.Instance.Back();
			break;
		case GameDialogType.GameRebornBox:
			RebornBox.Instance.Back();
			MonoSingletonBase<GameData>.Instance.Loss();
			break;
		case GameDialogType.GameScoreBox:
			ScoreBox.Instance.Back();
			break;
		case GameDialogType.GameRewardBox:
			GameRewardBox.Instance.Back();
			break;
		case GameDialogType.GameModelBox:
			GameModelBox.Instance.Back();
			GameMoneyBox.Instance.Hide();
			break;
		case GameDialogType.GameShopBox:
			GameShopBox.Instance.Back();
			break;
		case GameDialogType.GameShopSureBox:
			GameShopSureBox.Instance.Back();
			break;
		case GameDialogType.GameProtectShieldBox:
			ProtectShieldBox.Instance.Back();
			break;
		case GameDialogType.GameGiftBox:
			GameGiftBox.Instance.Back();
			break;
		case GameDialogType.UnLockWuJinBox:
			UnLockWuJinBox.Instance.Back();
			break;
		case GameDialogType.GameOneKeyFullLevelBox:
			GameOneKeyFullLevelBox.Instance.Back();
			break;
		case GameDialogType.GameHelpBox:
			GameHelpBox.Instance.Back();
			break;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!AndroidBackKeyEnable)
			{
				return;
			}
			AndroidBackOnClick();
		}
	}

	private void SaveAllData()
	{
		PlayerData.Instance.SaveData();
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// A paused mobile app can be closed without further callbacks, so data is saved here;
		// resuming restores the 60 fps cap.
		if (pauseStatus)
		{
			Application.targetFrameRate = 0;
			SaveAllData();
		}
		else
		{
			Application.targetFrameRate = 60;
		}
	}

	private void OnDisable()
	{
		SaveAllData();
	}
}
