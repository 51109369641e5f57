/// <summary>
/// Receives GameData's mission counters and passes the one that matches the selected level's goal
/// to MissionState. Reaching the third star of a counting goal wins the level.
/// </summary>
public class MissionCheckManager : SingletonBase<MissionCheckManager>
{
	/// <summary>
	/// The goal kinds; each value is the MissionId that LevelData gives a level.
	/// </summary>
	public enum CheckType
	{
		CollectCoin = 1,
		CollectXin = 2,
		CollectPowerBottle = 3,
		RollBlackboard = 4,
		DodgeSandbag = 5,
		DodgeClown = 6,
		PusuChomper = 7,
		DodgeQuanTou = 8,
		KickZhiXiang = 9,
		CollectJiangBei = 10,
		ColliderCount = 11,
		CollectQianGuan = 12,
		CollectBaoBao = 13,
		CollectCaiXing = 14
	}

	/// <summary>
	/// num is the counter's new total. Endless mode has no goal, and MissionState.Instance is not set
	/// there, so nothing is checked. The time-limit goal (ColliderCount) only loses stars; its run
	/// ends when the player falls.
	/// </summary>
	public void Check(CheckType checkType, float num)
	{
		if (PlayerData.Instance.IsWuJinGameMode())
		{
			return;
		}
		if ((int)checkType != LevelData.Instance.GetMissionId(PlayerData.Instance.GetSelectedLevel()))
		{
			return;
		}

		int starBefore = MissionState.Instance.MissionAlreadyGet;
		MissionState.Instance.UpdateState(num);

		// Stars of a counting goal never drop, so the win starts once, on the change to three.
		if (checkType != CheckType.ColliderCount && starBefore < 3 && MissionState.Instance.MissionAlreadyGet >= 3)
		{
			MissionState.Instance.Win();
		}
	}
}
