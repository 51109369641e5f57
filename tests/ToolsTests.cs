/*
 * Checks that TimeTool's timestamp conversion round-trips both ways, then pins IDTool's results:
 * 1203 gives level 3 and kind 12, and the HP and protect steps.
 */
using System;
using Xunit;

public class ToolsTests
{
	[Fact]
	public void TimestampRoundTripAndModelIdParts()
	{
		DateTime time = new DateTime(2026, 12, 13, 8, 30, 15);
		long stamp = TimeTool.DateTimeToTimestamp(time);
		Assert.Equal(time, TimeTool.TimestampToDateTime(stamp.ToString()));
		Assert.Equal(60, TimeTool.DateTimeToTimestamp(TimeTool.TimestampToDateTime("60")));

		Assert.Equal(3, IDTool.GetLevel(1203));
		Assert.Equal(12, IDTool.GetModleKind(1203));
		Assert.Equal(2, IDTool.GetHPStep(250.7f));
		Assert.Equal(2, IDTool.GetProtectStep(95f));
	}
}
