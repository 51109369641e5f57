using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Conversions between the '|'-separated strings of the save and the tables and typed values.
/// </summary>
public class ConvertTool
{
	/// <summary>
	/// "3|5" gives [3, 5]; an empty string gives an empty array.
	/// </summary>
	public static T[] StringToAnyTypeArray<T>(string str, char separator)
	{
		if (string.IsNullOrEmpty(str))
		{
			return new T[0];
		}
		string[] parts = str.Split(separator);
		T[] array = new T[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			array[i] = (T)Convert.ChangeType(parts[i], typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
		return array;
	}

	public static string AnyTypeArrayToString<T>(T[] array, string separator)
	{
		return array == null ? "" : string.Join(separator, array);
	}

	public static T[] AnyTypeArrayAddItem<T>(T[] array, T item)
	{
		List<T> list = array == null ? new List<T>() : new List<T>(array);
		list.Add(item);
		return list.ToArray();
	}

	/// <summary>
	/// "1*2.5*3" gives (1, 2.5, 3).
	/// </summary>
	public static Vector3 StringToVector3(string str, char separator)
	{
		float[] values = StringToAnyTypeArray<float>(str, separator);
		return new Vector3(values[0], values[1], values[2]);
	}

	/// <summary>
	/// "[pos]0*0*5@[dataCount]3" gives {pos: "0*0*5", dataCount: "3"}: entries split on the
	/// separator, each key between the open and close marks, its value after them.
	/// </summary>
	public static Dictionary<string, string> ToDictionary(string str, char separator, char open, char close)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (string entry in str.Split(separator))
		{
			int start = entry.IndexOf(open);
			int end = entry.IndexOf(close);
			if (start == -1 || end < start)
			{
				continue;
			}
			dictionary[entry.Substring(start + 1, end - start - 1)] = entry.Substring(end + 1);
		}
		return dictionary;
	}
}
