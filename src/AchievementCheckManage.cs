using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievement groups, in stage order. Meiri is the daily pool; the total stages follow it,
/// and TotalDaRen is the last one.
/// </summary>
public enum AchievementCheckType
{
	Meiri,
	TotalXinShou,
	TotalDaRen
}

/// <summary>
/// What an achievement counts. Singleboard types and Total_ScoreChallenge take the best single run;
/// the others add up over runs.
/// </summary>
public enum AchievementType
{
	Meiri_SingleboardScore,
	Meiri_SingleboardDistabce,
	Meiri_TotalDistance,
	Meiri_TotalScore,
	Meiri_TotalGetCoin,
	Meiri_SingleboardGetCoin,
	Meiri_TotalUsePropCount,
	Meiri_TotalPushChomper,
	Meiri_TotalFlyoverthewalls,
	Total_GetCoin,
	Total_ScoreChallenge,
	Total_RunDistabce,
	Total_PushChomper,
	Total_LevelChallenge
}

/// <summary>
/// Creates the daily and total achievement sets in PlayerData's "Achievement" section and advances
/// their progress. Progress lists run parallel to the id lists: entry i is the progress of id i.
/// </summary>
public class AchievementCheckManage : MonoSingletonBase<AchievementCheckManage>
{
	/// <summary>
	/// How many daily achievements are drawn each day.
	/// </summary>
	public const int MeiRiCount = 3;

	/// <summary>
	/// Draws MeiRiCount different daily achievements at random and starts them from zero, with the
	/// daily all-finish award not yet earned.
	/// </summary>
	public void CreatRandomMeiRiAchieve()
	{
		List<int> pool = GetIdsOfCheckType(AchievementCheckType.Meiri);
		int[] ids = new int[MeiRiCount];
		for (int i = 0; i < MeiRiCount; i++)
		{
			int index = Random.Range(0, pool.Count);
			ids[i] = pool[index];
			pool.RemoveAt(index);
		}
		PlayerData.Instance.SetMeiRiAchievementIds(ids);
		PlayerData.Instance.SetMeiRiState(new float[MeiRiCount]);
		PlayerData.Instance.SetMeiRiAlreadyGet(null);
		PlayerData.Instance.SetMeiRiAllFinishAwardState(0);
		PlayerData.Instance.SetMeiRiAllFinishAwardAlreadyGet(0);
		SetAllFinishAward(AchievementCheckType.Meiri);
	}

	/// <summary>
	/// Creates the total set of the stage that follows finishedType (Meiri is followed by the first
	/// total stage) and makes it current. After the last stage nothing is created.
	/// </summary>
	public void CreateTotalAchievement(AchievementCheckType finishedType)
	{
		if (finishedType == AchievementCheckType.TotalDaRen)
		{
			return;
		}
		AchievementCheckType type = finishedType + 1;
		int[] ids = GetIdsOfCheckType(type).ToArray();
		PlayerData.Instance.SetCurTotalAchieveType((int)type);
		PlayerData.Instance.SetTotalAchievementIds(ids);
		PlayerData.Instance.SetCurTotalAchievementState(new float[ids.Length]);
		PlayerData.Instance.SetTotalAlreadyGet(null);
		PlayerData.Instance.SetCurTotalAllFinishState(0);
		PlayerData.Instance.SetCurTotalAllFinishAwardAlreayGet(0);
		SetAllFinishAward(type);
	}

	/// <summary>
	/// Advances every unfinished daily and total achievement of this type with one run's value.
	/// Progress stops at the target.
	/// </summary>
	public void Check(AchievementType type, int num)
	{
		int[] meiRiIds = PlayerData.Instance.GetMeiRiAchievementIds();
		for (int i = 0; i < meiRiIds.Length; i++)
		{
			if (AchievementData.Instance.GetAchievementType(meiRiIds[i]) == type)
			{
				float state = PlayerData.Instance.GetMeiRiState(i);
				PlayerData.Instance.SetMeiRiState(i, GetNewState(type, state, num, AchievementData.Instance.GetTargetCount(meiRiIds[i])));
			}
		}
		int[] totalIds = PlayerData.Instance.GetTotalAchievementIds();
		for (int i = 0; i < totalIds.Length; i++)
		{
			if (AchievementData.Instance.GetAchievementType(totalIds[i]) == type)
			{
				float state = PlayerData.Instance.GetCurTotalAchievementState(i);
				PlayerData.Instance.SetCurTotalAchievementState(i, GetNewState(type, state, num, AchievementData.Instance.GetTargetCount(totalIds[i])));
			}
		}
	}

	/// <summary>
	/// PlayerData calls this after a claim is stored; the hero screen's badge is recounted.
	/// </summary>
	public static void AchievementChange(int alreadyGetCount)
	{
		if (ModelBox.Instance != null)
		{
			ModelBox.Instance.ShowTotalAchieveCount();
		}
	}

	public int[] GetIds(bool isMeiRi)
	{
		return isMeiRi ? PlayerData.Instance.GetMeiRiAchievementIds() : PlayerData.Instance.GetTotalAchievementIds();
	}

	public float GetState(bool isMeiRi, int index)
	{
		return isMeiRi ? PlayerData.Instance.GetMeiRiState(index) : PlayerData.Instance.GetCurTotalAchievementState(index);
	}

	public bool IsFinished(bool isMeiRi, int index)
	{
		return GetState(isMeiRi, index) >= AchievementData.Instance.GetTargetCount(GetIds(isMeiRi)[index]);
	}

	public bool IsAlreadyGet(bool isMeiRi, int index)
	{
		int id = GetIds(isMeiRi)[index];
		int[] alreadyGet = isMeiRi ? PlayerData.Instance.GetMeiRiAlreadyGet() : PlayerData.Instance.GetTotalAlreadyGet();
		return System.Array.IndexOf(alreadyGet, id) >= 0;
	}

	public bool IsCanGet(bool isMeiRi, int index)
	{
		return IsFinished(isMeiRi, index) && !IsAlreadyGet(isMeiRi, index);
	}

	public bool IsMeiRiAllFinishCanGet()
	{
		return PlayerData.Instance.GetMeiRiAllFinishAwardState() == 1 && PlayerData.Instance.GetMeiRiAllFinishAwardAlreadyGet() == 0;
	}

	public bool IsTotalAllFinishCanGet()
	{
		return PlayerData.Instance.GetCurTotalAllFinishState() == 1 && PlayerData.Instance.GetCurTotalAllFinishAwardAlreayGet() == 0;
	}

	/// <summary>
	/// Finished but unclaimed achievements, daily and total, plus each all-finish award waiting to
	/// be claimed.
	/// </summary>
	public int GetCanGetCount()
	{
		int count = 0;
		for (int i = 0; i < GetIds(true).Length; i++)
		{
			if (IsCanGet(true, i))
				count++;
		}
		for (int i = 0; i < GetIds(false).Length; i++)
		{
			if (IsCanGet(false, i))
				count++;
		}
		if (IsMeiRiAllFinishCanGet())
			count++;
		if (IsTotalAllFinishCanGet())
			count++;
		return count;
	}

	float GetNewState(AchievementType type, float state, int num, int target)
	{
		float newState;
		switch (type)
		{
			case AchievementType.Meiri_SingleboardScore:
			case AchievementType.Meiri_SingleboardDistabce:
			case AchievementType.Meiri_SingleboardGetCoin:
			case AchievementType.Total_ScoreChallenge:
				newState = Mathf.Max(state, num);
				break;
			default:
				newState = state + num;
				break;
		}
		return Mathf.Min(newState, target);
	}

	List<int> GetIdsOfCheckType(AchievementCheckType type)
	{
		List<int> ids = new List<int>();
		for (int id = 1; id <= AchievementData.Instance.GetDataRow(); id++)
		{
			if (AchievementData.Instance.GetCheckType(id) == type)
				ids.Add(id);
		}
		return ids;
	}

	/// <summary>
	/// The award for claiming every achievement of a set: Meiri for the daily set, else the total
	/// stage's.
	/// </summary>
	void SetAllFinishAward(AchievementCheckType type)
	{
		int[] awardType;
		int[] awardNum;
		switch (type)
		{
			case AchievementCheckType.Meiri:
				awardType = new int[] { (int)PlayerData.ItemType.Coin, (int)PlayerData.ItemType.Jewel };
				awardNum = new int[] { 500, 3 };
				PlayerData.Instance.SetMeiRiAllFinishAwardType(awardType);
				PlayerData.Instance.SetMeiRiAllFinishAwardNum(awardNum);
				return;
			case AchievementCheckType.TotalXinShou:
				awardType = new int[] { (int)PlayerData.ItemType.Coin, (int)PlayerData.ItemType.Jewel };
				awardNum = new int[] { 3000, 10 };
				break;
			default:
				awardType = new int[] { (int)PlayerData.ItemType.Jewel, (int)PlayerData.ItemType.Strength };
				awardNum = new int[] { 50, 30 };
				break;
		}
		PlayerData.Instance.SetTotalAllFinishAwardType(awardType);
		PlayerData.Instance.SetTotalAllFinishAwardNum(awardNum);
	}
}
