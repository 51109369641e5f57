using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// How the pay version presents each offer, from the JSON resource "Data/PayJson": one object per
/// PayJsonType name. Colors are "r|g|b|a" strings in 0-255; the button text is a format string
/// whose {0} is the price.
/// </summary>
public class PayJsonData : SingletonBase<PayJsonData>
{
	private Dictionary<string, object> payJson;

	public PayJsonData()
	{
		TextAsset text = Resources.Load("Data/PayJson") as TextAsset;
		payJson = Json.Deserialize(text.text) as Dictionary<string, object>;
	}

	private object GetValue(PayJsonType payType, string key)
	{
		Dictionary<string, object> item = payJson[payType.ToString()] as Dictionary<string, object>;
		return item[key];
	}

	private int GetInt(PayJsonType payType, string key)
	{
		return System.Convert.ToInt32(GetValue(payType, key));
	}

	private Color GetColor(PayJsonType payType, string key)
	{
		float[] rgba = ConvertTool.StringToAnyTypeArray<float>(GetValue(payType, key).ToString(), '|');
		return new Color(rgba[0] / 255f, rgba[1] / 255f, rgba[2] / 255f, rgba[3] / 255f);
	}

	/// <summary>
	/// Whether the offer is sold at all in the pay version.
	/// </summary>
	public bool GetIsActivedState(PayJsonType payType)
	{
		return (bool)GetValue(payType, "IsActived");
	}

	/// <summary>
	/// The challenge level from which the offer pops up by itself.
	/// </summary>
	public int GetAfterLevel(PayJsonType payType)
	{
		return GetInt(payType, "AfterLevel");
	}

	/// <summary>
	/// The visit on which the offer pops up (0: never).
	/// </summary>
	public int GetEnterCount(PayJsonType payType)
	{
		return GetInt(payType, "EnterCount");
	}

	/// <summary>
	/// With AutoPopup, the offer pops up on every EveryCount-th visit.
	/// </summary>
	public int GetEveryCount(PayJsonType payType)
	{
		return GetInt(payType, "EveryCount");
	}

	public bool GetAutoPopup(PayJsonType payType)
	{
		return (bool)GetValue(payType, "AutoPopup");
	}

	/// <summary>
	/// The id that PlayerData keeps once this edition of the gift is bought.
	/// </summary>
	public int GetGiftID(PayJsonType payType)
	{
		return GetInt(payType, "GiftID");
	}

	/// <summary>
	/// The gift's items, "icon*rewardId*count" joined by '|'.
	/// </summary>
	public string GetContent(PayJsonType payType)
	{
		return GetValue(payType, "Content").ToString();
	}

	public string GetHintText(PayJsonType payType)
	{
		return GetValue(payType, "HintText").ToString();
	}

	public Color GetHintTextColor(PayJsonType payType)
	{
		return GetColor(payType, "HintTextColor");
	}

	public Color GetHintTextShadowColor(PayJsonType payType)
	{
		return GetColor(payType, "HintTextShadowColor");
	}

	public Color GetHintTextOutlineColor(PayJsonType payType)
	{
		return GetColor(payType, "HintTextOutlineColor");
	}

	public string GetButtonText(PayJsonType payType, float cost)
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, GetValue(payType, "ButtonText").ToString(), cost);
	}

	public string GetCloseBtSprite(PayJsonType payType)
	{
		return GetValue(payType, "CloseBtSprite").ToString();
	}

	public Vector3 GetCloseBtScale(PayJsonType payType)
	{
		float scale = System.Convert.ToSingle(GetValue(payType, "CloseBtScale"), System.Globalization.CultureInfo.InvariantCulture);
		return new Vector3(scale, scale, scale);
	}

	public bool GetCloseBtEnable(PayJsonType payType)
	{
		return (bool)GetValue(payType, "CloseBtEnable");
	}
}

/// <summary>
/// The offers of the pay version, each an entry of "Data/PayJson" under its name.
/// </summary>
public enum PayJsonType
{
	NewPlayerGiftBag,
	GoldenGiftBag,
	JewelGiftBag,
	PowerGift,
	ChangwanGift,
	AoteFamily,
	DoubleCoin,
	Shop,
	OneKeyToFullLevel,
	OneKeyWakeUp,
	ProtectShield,
	Reborn,
	RunHelper
}
