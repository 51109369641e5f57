using System;
using System.Collections.Generic;

/// <summary>
/// One row per character level. A model id packs kind and level as kind * 100 + level (see IDTool),
/// so 302 is kind 3 at level 2; the ModelId column maps it to its row. Level 0 ids (not owned) have
/// no row. UpgradeType and UpgradeCount on a row are the price of reaching that level, so the row of
/// level 1 holds the price of waking the character.
/// </summary>
public class ModelData : IData {
	static ModelData instance;
	Dictionary<int, int> rowIds = new Dictionary<int, int>();

	ModelData()
	{
		InitData("Data/ModelData");
		for(int i=1;i<=base.GetDataRow();i++)
		{
			rowIds[int.Parse(base.GetProperty("ModelId", i))] = i;
		}
	}

	public static ModelData Instance{
		get{
			if(instance == null)
				instance = new ModelData ();
			return instance;
		}
	}

	string GetModelProperty(string name, int modelId)
	{
		return base.GetProperty (name, rowIds[modelId]);
	}

	public string GetName(int modelId)
	{
		return GetModelProperty ("Name", modelId);
	}

	public int GetLevel(int modelId)
	{
		return int.Parse(GetModelProperty ("Level", modelId));
	}

	public int GetMaxLevel(int modelId)
	{
		return int.Parse(GetModelProperty ("MaxLevel", modelId));
	}

	public string GetPrefabName(int modelId)
	{
		return GetModelProperty ("PrefabName", modelId);
	}

	/// <summary>
	/// Head icon sprite, the prefab name with "_head" appended (RoleRelayBox strips it for the body).
	/// </summary>
	public string GetPlayerIcon(int modelId)
	{
		return GetModelProperty ("PlayerIcon", modelId);
	}

	public float GetPower(int modelId)
	{
		return float.Parse(GetModelProperty ("Power", modelId), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A fraction: 0.15 adds 15% to the coins collected.
	/// </summary>
	public float GetCoinAddPercent(int modelId)
	{
		return float.Parse(GetModelProperty ("CoinAddPercent", modelId), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// One of MagnetAddPercent, InvincibleAddPercent, FullPowerAddPercent, ScoreAddPercent or
	/// RebornTime, as GameData.SetSkillAddPercent reads it.
	/// </summary>
	public string GetSkillName(int modelId)
	{
		return GetModelProperty ("SkillName", modelId);
	}

	/// <summary>
	/// A fraction for the AddPercent skills, a count of free revives for RebornTime.
	/// </summary>
	public float GetSkillPercent(int modelId)
	{
		return float.Parse(GetModelProperty ("SkillPercent", modelId), System.Globalization.CultureInfo.InvariantCulture);
	}

	public string GetSkillDesc(int modelId)
	{
		return GetModelProperty ("SkillDesc", modelId);
	}

	public string GetDescription(int modelId)
	{
		return GetModelProperty ("Description", modelId);
	}

	public PlayerData.ItemType GetUpgradeType(int modelId)
	{
		return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), GetModelProperty ("UpgradeType", modelId));
	}

	public int GetUpgradeCount(int modelId)
	{
		return int.Parse(GetModelProperty ("UpgradeCount", modelId));
	}

	public string GetUpgradeTypeSprite(int modelId)
	{
		return GetModelProperty ("UpgradeTypeSprite", modelId);
	}

	public bool GetIsUse(int modelId)
	{
		return GetModelProperty ("IsUse", modelId) == "1";
	}

	/// <summary>
	/// The number of characters in use: rows of level 1 whose IsUse is 1. ModelBox shows kinds 1 to
	/// this count.
	/// </summary>
	public int GetUseModelDataCount()
	{
		int count = 0;
		for(int i=1;i<=base.GetDataRow();i++)
		{
			if(base.GetProperty ("Level", i) == "1" && base.GetProperty ("IsUse", i) == "1")
			{
				count++;
			}
		}
		return count;
	}
}
