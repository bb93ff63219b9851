/*
 * Checks the Solletia.Basic string helpers for padding, diacritic removal and separator-joined
 * values, plus the custom equality comparers. Empty and null inputs are expected to give empty
 * strings or defined comparer results rather than exceptions.
 */
using Solletia.Basic;
using Solletia.Basic.Comparers;
using Xunit;

namespace SmartDisplay.Tests.Library;

public class StringsTests
{
	[Fact]
	public void InsertSpace_PadsOrTruncates()
	{
		Assert.Equal("ab   ", Strings.InsertSpace("ab", 5));
		// With false the padding goes on the left, and only the first character of the fill string
		// is used, so "*x" pads with '*'.
		Assert.Equal("***ab", Strings.InsertSpace("ab", 5, false, "*x"));
		// Longer text is cut to the length; a zero length or null text gives an empty string.
		Assert.Equal("abc", Strings.InsertSpace("abcdef", 3));
		Assert.Equal(string.Empty, Strings.InsertSpace("abc", 0));
		Assert.Equal(string.Empty, Strings.InsertSpace(null, 3));
	}

	[Fact]
	public void RemoveDiacriticalsEx_KeepsBaseLetters()
	{
		Assert.Equal("Zlutoucky kon", Strings.RemoveDiacriticalsEx("Žluťoučký kôň"));
		Assert.Equal(string.Empty, Strings.RemoveDiacriticalsEx(null));
	}

	[Fact]
	public void StringApendValue_AddsSeparatorOnlyWhenMissing()
	{
		Assert.Equal("a;b", Strings.StringApendValue("a", "b", ";", false));
		Assert.Equal("a;b", Strings.StringApendValue("a;", "b", ";", false));
		// With true, a value already in the list is not added again.
		Assert.Equal("a;b", Strings.StringApendValue("a;b", "b", ";", true));
		Assert.Equal("b", Strings.StringApendValue("", "b", ";", false));
		// A null value leaves the text unchanged.
		Assert.Equal("a", Strings.StringApendValue("a", null, ";", false));
	}

	[Fact]
	public void Convert_From_Array_JoinsAndFills()
	{
		object[] values = { "a", "", null, 1 };
		// By default, empty and null items are skipped and the rest joined with '|'. Fill also
		// adds a leading and a trailing separator.
		Assert.Equal("a|1", Strings.Convert_From_Array(values));
		Assert.Equal("|a|1|", Strings.Convert_From_Array(values, Strings.enm_StringSeparator_UsingTypes.Fill));
		// Turning off u_Ignore_StringEmpty keeps the empty item, but the null one is still
		// dropped.
		Assert.Equal("a;;1", Strings.Convert_From_Array(values, u_Separator: ";", u_Ignore_StringEmpty: false));
		// When nothing is left after skipping, Fill gives an empty string, not a lone pair of
		// separators.
		Assert.Equal(string.Empty, Strings.Convert_From_Array(new object[] { "" }, Strings.enm_StringSeparator_UsingTypes.Fill));
	}

	[Fact]
	public void Comparers_IgnoreCaseAndDiacritics()
	{
		Assert.True(Strings.StringComparerCustom.IgnoreCaseNonSpace.Equals("Kôň", "KON"));
		// Diacritics and case are ignored, but length is not.
		Assert.False(Strings.StringComparerCustom.IgnoreCaseNonSpace.Equals("Kôň", "KONE"));
		// This variant also ignores punctuation such as '-' and '.'.
		Assert.True(Strings.StringComparerCustom.IgnoreCaseNonSpaceSymbols.Equals("a-b.c", "ABC"));
		// Strings that compare equal must hash alike, so the comparer can serve as a dictionary
		// key comparer.
		Assert.Equal(Strings.StringComparerCustom.IgnoreCaseNonSpace.GetHashCode("Kôň"), Strings.StringComparerCustom.IgnoreCaseNonSpace.GetHashCode("kon"));

		var comparer = new StringCustomComparer();
		Assert.True(comparer.Equals("Displej", "DISPLEJ"));
		Assert.True(comparer.Equals(null, null));
		Assert.False(comparer.Equals(null, "a"));
		Assert.Equal(comparer.GetHashCode("Displej"), comparer.GetHashCode("dISPLEJ"));
		// null hashes to 0.
		Assert.Equal(0, comparer.GetHashCode(null));
	}
}
