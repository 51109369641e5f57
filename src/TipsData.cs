/*
 * Singleton over "Data/TipsData" returning tip text by id or at random.
 */
using System;
using UnityEngine;


public class TipsData : IData {
	static TipsData instance;
	TipsData()
	{
		InitData("Data/TipsData");
	}
	
	public static TipsData Instance{
		get{
			if(instance == null)
				instance = new TipsData ();
			return instance;
		}
	}

	public string GetContent(int id)
	{
		return base.GetProperty ("Content", id);
	}

	public string GetRandomContent()
	{
		// The +1 offsets Range's exclusive maximum, e.g. 5 rows gives ids 1 to 5.
		int id = UnityEngine.Random.Range (1, GetDataRow () + 1);
		return GetContent(id);
	}
}
