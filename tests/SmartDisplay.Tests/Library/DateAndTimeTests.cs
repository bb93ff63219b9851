/*
 * Checks DateAndTime conversions to and from the JSON /Date(ms)/ form and the ISO SOAP form,
 * minute rounding, display formatting and time-part detection, mostly around one fixed timestamp.
 * Invalid or minimum input is expected to give default or null rather than throw; an unknown
 * format mode is the one case that throws.
 */
using Solletia.Basic;
using Xunit;

namespace SmartDisplay.Tests.Library;

public class DateAndTimeTests
{
	private static readonly DateTime lc_Date = new DateTime(2022, 10, 15, 13, 47, 10);

	[Fact]
	public void Json_And_Soap_Conversions()
	{
		// The millisecond count is read as UTC wall-clock time. The +0100 and -0100 suffixes do
		// not shift the result, so these cases differ only by their counts; -3600000 ms is one
		// hour before the epoch.
		Assert.Equal(new DateTime(2019, 12, 9, 17, 0, 0), DateAndTime.Convert_DateTime_FromJSON("/Date(1575910800000)/"));
		Assert.Equal(new DateTime(2019, 12, 9, 17, 0, 0), DateAndTime.Convert_DateTime_FromJSON("/Date(1575910800000+0100)/"));
		Assert.Equal(new DateTime(1969, 12, 31, 23, 0, 0), DateAndTime.Convert_DateTime_FromJSON("/Date(-3600000-0100)/"));
		// Passing true drops the time part.
		Assert.Equal(new DateTime(2019, 12, 9), DateAndTime.Convert_DateTime_FromJSON("/Date(1575910800000)/", true));
		Assert.Equal(default, DateAndTime.Convert_DateTime_FromJSON("null"));
		// "null" and a non-numeric count both give default instead of throwing.
		Assert.Equal(default, DateAndTime.Convert_DateTime_FromJSON("/Date(x)/"));

		Assert.Equal("2022-10-15T13:47:10", DateAndTime.Convert_DateTime_ToSOAP(lc_Date));
		// The default value is still formatted, not turned into an empty string.
		Assert.Equal("0001-01-01T00:00:00", DateAndTime.Convert_DateTime_ToSOAP(default));
		Assert.Equal(lc_Date, DateAndTime.Convert_DateTime_FromSOAP("2022-10-15T13:47:10"));
		// Milliseconds are kept, and neither Z nor +0100 shifts the time.
		Assert.Equal(lc_Date.AddMilliseconds(123), DateAndTime.Convert_DateTime_FromSOAP("2022-10-15T13:47:10.123Z"));
		Assert.Equal(lc_Date.AddMilliseconds(123), DateAndTime.Convert_DateTime_FromSOAP("2022-10-15T13:47:10.123+0100"));
		Assert.Equal(lc_Date.Date, DateAndTime.Convert_DateTime_FromSOAP("2022-10-15T13:47:10", true));
		Assert.Equal(default, DateAndTime.Convert_DateTime_FromSOAP("0001-01-01T00:00:00"));
		// A dotted date is not in the expected form and gives default.
		Assert.Equal(default, DateAndTime.Convert_DateTime_FromSOAP("15.10.2022"));
	}

	[Fact]
	public void RoundMinute_UpDownMath()
	{
		// 13:47:10 with a 5-minute step: Up gives 13:50 and Down 13:45. Math also gives 13:45
		// since 47 is nearer 45, while one minute later 48 is nearer 50.
		Assert.Equal(new DateTime(2022, 10, 15, 13, 50, 0), DateAndTime.RoundMinute(lc_Date, 5, DateAndTime.enm_RoundingDirection.Up));
		Assert.Equal(new DateTime(2022, 10, 15, 13, 45, 0), DateAndTime.RoundMinute(lc_Date, 5, DateAndTime.enm_RoundingDirection.Down));
		Assert.Equal(new DateTime(2022, 10, 15, 13, 45, 0), DateAndTime.RoundMinute(lc_Date, 5, DateAndTime.enm_RoundingDirection.Math));
		Assert.Equal(new DateTime(2022, 10, 15, 13, 50, 0), DateAndTime.RoundMinute(lc_Date.AddMinutes(1), 5, DateAndTime.enm_RoundingDirection.Math));
		// 13:40:10 rounded up to 10 minutes stays 13:40: seconds are dropped, and a minute already
		// on the step is not raised.
		Assert.Equal(new DateTime(2022, 10, 15, 13, 40, 0), DateAndTime.RoundMinute(lc_Date.AddMinutes(-7), 10, DateAndTime.enm_RoundingDirection.Up));
		// A 1-minute step returns the value unchanged, seconds included.
		Assert.Equal(lc_Date, DateAndTime.RoundMinute(lc_Date, 1, DateAndTime.enm_RoundingDirection.Up));
		Assert.Equal(default, DateAndTime.RoundMinute(default, 5, DateAndTime.enm_RoundingDirection.Up));
	}

	[Fact]
	public void Convert_DateTime_ToString_Modes()
	{
		Assert.Equal("15.10.2022 13:47:10", DateAndTime.Convert_DateTime_ToString(lc_Date));
		// The minimum date formats to null.
		Assert.Null(DateAndTime.Convert_DateTime_ToString(DateTime.MinValue));
		Assert.Equal("15.10.2022 13:47", DateAndTime.Convert_DateTime_ToString(lc_Date, DateAndTime.enm_InsertTimeMode.AlwaysWithoutSeconds));
		Assert.Equal("15.10.2022 00:00:00", DateAndTime.Convert_DateTime_ToString(lc_Date.Date, DateAndTime.enm_InsertTimeMode.AlwaysWithSeconds));
		// The Auto modes leave out the time when it is midnight and include it otherwise.
		Assert.Equal("15.10.2022", DateAndTime.Convert_DateTime_ToString(lc_Date.Date, DateAndTime.enm_InsertTimeMode.AutoWithSeconds));
		Assert.Equal("15.10.2022 13:47:10", DateAndTime.Convert_DateTime_ToString(lc_Date, DateAndTime.enm_InsertTimeMode.AutoWithSeconds));
		Assert.Equal("15.10.2022 13:47", DateAndTime.Convert_DateTime_ToString(lc_Date, DateAndTime.enm_InsertTimeMode.AutoWithoutSeconds));
		// In Auto mode the maximum date also gives null.
		Assert.Null(DateAndTime.Convert_DateTime_ToString(DateTime.MaxValue, DateAndTime.enm_InsertTimeMode.AutoWithSeconds));
		// An undefined mode throws the base Exception type, which Assert.Throws requires exactly.
		Assert.Throws<Exception>(() => DateAndTime.Convert_DateTime_ToString(lc_Date, (DateAndTime.enm_InsertTimeMode)99));
	}

	[Fact]
	public void ContainsTime_SeesAnyTimePart()
	{
		Assert.False(DateAndTime.ContainsTime(lc_Date.Date));
		Assert.True(DateAndTime.ContainsTime(lc_Date));
		Assert.False(DateAndTime.ContainsTime(DateTime.MinValue));
		// Any nonzero time, even one second, counts as a time part.
		Assert.True(DateAndTime.ContainsTime(DateTime.MinValue.AddSeconds(1)));
	}
}
