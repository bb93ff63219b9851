/*
 * Checks the decimal rounding modes, the helpers that parse and format numbers written with a
 * point or a comma, and the boolean and precision helpers.
 */
using Solletia.Basic;
using Xunit;

namespace SmartDisplay.Tests.Library;

public class NumericsTests
{
	[Fact]
	public void Round_InEachRoundType()
	{
		// The default mode rounds half away from zero: 2.345 gives 2.35, not the 2.34 of banker's
		// rounding.
		Assert.Equal(2.35M, Numerics.Round(2.345M, 2));
		Assert.Equal(-2.35M, Numerics.Round(-2.345M, 2, Numerics.enm_RoundType.Math));
		// Down cuts toward zero and Up moves away from zero, for negative values too: -3.45 gives
		// -3.4 and -3.5.
		Assert.Equal(2.34M, Numerics.Round(2.349M, 2, Numerics.enm_RoundType.Down));
		Assert.Equal(2.35M, Numerics.Round(2.341M, 2, Numerics.enm_RoundType.Up));
		Assert.Equal(3.5M, Numerics.Round(3.401M, 1, Numerics.enm_RoundType.Up));
		Assert.Equal(-3.4M, Numerics.Round(-3.45M, 1, Numerics.enm_RoundType.Down));
		Assert.Equal(-3.5M, Numerics.Round(-3.45M, 1, Numerics.enm_RoundType.Up));
		// MathWages gives 2.35 for 2.3449, where plain Math would give 2.34.
		Assert.Equal(2.35M, Numerics.Round(2.3449M, 2, Numerics.enm_RoundType.MathWages));
		Assert.Equal(0M, Numerics.Round(0M, 2, Numerics.enm_RoundType.Up));
	}

	[Fact]
	public void BRound_RoundsHalvesToEven()
	{
		// Results land on multiples of 0.5: 1.3 goes to 1.5, while the ties 1.25 and 1.75 go to
		// the whole numbers 1.0 and 2.0.
		Assert.Equal(1.0M, Numerics.BRound(1.25));
		Assert.Equal(2.0M, Numerics.BRound(1.75));
		Assert.Equal(1.5M, Numerics.BRound(1.3));
		Assert.Equal(-1.0M, Numerics.BRound(-1.25));
	}

	[Fact]
	public void Convert_Number_To_String_FormatsAndRejectsTooManyPlaces()
	{
		Assert.Equal("3.14", Numerics.Convert_Number_To_String(3.14159, 2));
		// Places are padded with zeros; asking for more than 7 throws the base Exception.
		Assert.Equal("3.1415900", Numerics.Convert_Number_To_String(3.14159, 7));
		Assert.Equal("1234.500", Numerics.Convert_Number_To_String(1234.5, u_Format: "0.000"));
		Assert.Equal("1234.5", Numerics.Convert_Number_To_String(1234.5));
		// NaN gives an empty string.
		Assert.Equal(string.Empty, Numerics.Convert_Number_To_String(double.NaN));
		Assert.Throws<Exception>(() => Numerics.Convert_Number_To_String(1.5, 8));
	}

	[Fact]
	public void Val_ValDec_ValInt_IsNumeric_ParseBothSeparators()
	{
		// Comma and point both work as decimal separators, and a no-break space is skipped as a
		// thousands separator. Invalid or null text gives 0.
		Assert.Equal(1.5, Numerics.Val("1,5"));
		Assert.Equal(1234.5, Numerics.Val("1\u00a0234.5"));
		Assert.Equal(0, Numerics.Val("abc"));
		Assert.Equal(0, Numerics.Val(null));
		Assert.Equal(2.75M, Numerics.ValDec("2,75"));
		Assert.Equal(0M, Numerics.ValDec(null));
		Assert.Equal(42, Numerics.ValInt("42"));
		Assert.Equal(0, Numerics.ValInt("x"));
		Assert.True("12,5".IsNumeric());
		Assert.False("abc".IsNumeric());
		// IsNumeric is an extension method, so it can be called on null and returns false.
		Assert.False(((string)null).IsNumeric());
	}

	[Fact]
	public void Format_Point_PlacesAndThousands()
	{
		// The thousands separator is a space and appears only when requested; the default is two
		// places.
		Assert.Equal("1 234.50", Numerics.Format_Point(1234.5M, 2, true));
		Assert.Equal("1234.5", Numerics.Format_Point(1234.5M, 1));
		Assert.Equal("1234.50", Numerics.Format_Point(1234.5M));
	}

	[Fact]
	public void ConvertVB6_To_Boolean_FromBoxedNumberOrText()
	{
		Assert.True(Numerics.ConvertVB6_To_Boolean((object)(byte)1));
		Assert.True(Numerics.ConvertVB6_To_Boolean((object)1));
		Assert.True(Numerics.ConvertVB6_To_Boolean((object)"1"));
		Assert.False(Numerics.ConvertVB6_To_Boolean((object)0));
	}

	[Fact]
	public void GetNumericPrecision_CountsPlacesUpToSix()
	{
		Assert.Equal(0, Numerics.GetNumericPrecision(5M));
		Assert.Equal(2, Numerics.GetNumericPrecision(1.25M));
		// Places are counted up to six: 1.12345678 has eight and reports 6.
		Assert.Equal(6, Numerics.GetNumericPrecision(1.12345678M));
	}
}
