/*
 * Converts between Unix timestamp seconds and local DateTime.
 */
using UnityEngine;
using System;


public class TimeTool  {

	public static DateTime TimestampToDateTime(String timeStamp)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		// Appending seven zeros multiplies seconds by 10,000,000 ticks; for example, "5" becomes
		// five seconds.
		long ticks = long.Parse(timeStamp + "0000000");
		return dtStart.Add(new TimeSpan(ticks));
	}
	//转换时间类型
	public static long DateTimeToTimestamp(DateTime time)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		return (long)(time - dtStart).TotalSeconds;
	}


}
