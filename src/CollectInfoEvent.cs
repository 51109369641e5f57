/*
 * Writes each analytics event to the Debug log as one line: the event name, then its values joined
 * by commas. Nothing is returned.
 */
using UnityEngine;

/// <summary>
/// Stand-in for the analytics service the events went to: it logs each event.
/// </summary>
public class CollectInfoEvent
{
	public enum EventType
	{
		KeyConversion, Level_WuJin, NiuDanMachine, Player_Upgrade, Player_WakeUp, ProtectShield_Buy,
		ProtectShield_Close, Purchase_CoinGift, Purchase_Coin_, Purchase_DoubleCoin, Purchase_HappyPlayGift,
		Purchase_JewelGift, Purchase_Jewel_, Purchase_NewPlayerGift, Purchase_OneKeyFullLevel,
		Purchase_OneKeyWakeUp, Purchase_PlayerGift, Purchase_ProtectShield, Purchase_Reborn,
		Purchase_RunHelper, Purchase_StrengthGift, RunHelper_Buy, RunHelper_Close, RunHelper_Free, SignIn,
		SkillConversion, Skill_Upgrade, Use_CrazyRun, Use_FullPower, Use_FullSkill, Use_Invincible,
		Use_Magnet, Use_RoleRelay
	}

	public static void SendEvent(EventType eventType, params string[] values)
	{
		// With no values, the line ends right after the colon.
		Debug.Log("event " + eventType + ": " + string.Join(", ", values));
	}

	public static void SendEventWithCount(EventType eventType, string count, params string[] values)
	{
		// The count is joined straight onto the event name with no separator. For example,
		// Purchase_Coin_ with the count "100" logs as "event Purchase_Coin_100: ...".
		Debug.Log("event " + eventType + count + ": " + string.Join(", ", values));
	}
}
