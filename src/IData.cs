using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A data table read from a tab-separated text resource: the first line names the columns, the
/// first column is the row's Id (1-based, or a name where a table keys its rows by name).
/// </summary>
public class IData
{
	private Dictionary<string, Dictionary<string, string>> rows = new Dictionary<string, Dictionary<string, string>>();

	protected void InitData(string path)
	{
		TextAsset textAsset = Resources.Load(path) as TextAsset;
		string[] lines = textAsset.text.Replace("\r", "").Split('\n');
		string[] columns = lines[0].Split('\t');
		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0)
			{
				continue;
			}
			string[] cells = lines[i].Split('\t');
			Dictionary<string, string> row = new Dictionary<string, string>();
			for (int j = 0; j < columns.Length && j < cells.Length; j++)
			{
				row[columns[j]] = cells[j];
			}
			rows[cells[0]] = row;
		}
	}

	public string GetProperty(string name, int id)
	{
		return GetProperty(name, id.ToString());
	}

	public string GetProperty(string name, string id)
	{
		return rows[id][name];
	}

	public int GetDataRow()
	{
		return rows.Count;
	}
}
