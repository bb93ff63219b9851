/*
 * Tests the Solletia.Basic helpers for reading enum metadata, resizing arrays, sorting by a
 * property named at runtime, and building styled HTML. enm_Test gives two members a Description
 * and one none, so each enum helper is checked on both cases. Row offers int, date, nullable date
 * and string properties for the comparer. The HTML test feeds a fixed sequence of builder calls
 * and compares the whole body string.
 */
using System.ComponentModel;
using Solletia.Basic.CodeDom;
using Solletia.Basic.Comparers;
using Solletia.Basic.Text;
using Xunit;

namespace SmartDisplay.Tests.Library;

public class CodeDomTests
{
	public enum enm_Test
	{
		/// <summary>
		/// Only First and Second carry a Description; Third, without one, drives the
		/// missing-description cases below.
		/// </summary>
		[Description("Prvý")] First = 1,
		[Description("Druhý")] Second = 2,
		Third = 3
	}

	public class Row
	{
		public int Number { get; set; }
		public DateTime Date { get; set; }
		public DateTime? Paid { get; set; }
		public string Name { get; set; }
	}

	[Fact]
	public void Enum_Helpers_ReadNamesValuesAndDescriptions()
	{
		Assert.Equal(new[] { "First", "Second", "Third" }, Solletia.Basic.CodeDom.Enum.EnumGetItems<string, enm_Test>(Solletia.Basic.CodeDom.Enum.EnumItemTypes.EnumName));
		// Members without a Description are left out, so the list has two entries, not three.
		Assert.Equal(new[] { "Prvý", "Druhý" }, Solletia.Basic.CodeDom.Enum.EnumGetItems<string, enm_Test>(Solletia.Basic.CodeDom.Enum.EnumItemTypes.AttributeDescription));
		Assert.Equal(new[] { enm_Test.First, enm_Test.Second, enm_Test.Third }, Solletia.Basic.CodeDom.Enum.EnumGetItems<enm_Test, enm_Test>(Solletia.Basic.CodeDom.Enum.EnumItemTypes.EnumValue));
		// No member has a Category attribute, and the result is null rather than an empty array.
		Assert.Null(Solletia.Basic.CodeDom.Enum.EnumGetItems<string, enm_Test>(Solletia.Basic.CodeDom.Enum.EnumItemTypes.AttributeCategory));
		// EnumIndex gives zero-based positions 0, 1, 2, not the underlying values 1, 2, 3.
		Assert.Equal(new[] { 0, 1, 2 }, Solletia.Basic.CodeDom.Enum.EnumGetItems<int, enm_Test>(Solletia.Basic.CodeDom.Enum.EnumItemTypes.EnumIndex));

		Assert.Equal(new[] { "Prvý", "Druhý" }, Solletia.Basic.CodeDom.Enum.GetDescriptions(typeof(enm_Test)));
		Assert.Equal(enm_Test.Second, Solletia.Basic.CodeDom.Enum.GetEnumValues(typeof(enm_Test))[1].Value);
		Assert.Equal("Druhý", Solletia.Basic.CodeDom.Enum.GetDescription(typeof(enm_Test), 2));
		// The type-based lookup returns an empty string for a member with no description, while
		// the extension GetDescription returns null for the same member. Callers must handle both.
		Assert.Equal(string.Empty, Solletia.Basic.CodeDom.Enum.GetDescription(typeof(enm_Test), 3));
		Assert.Equal(enm_Test.First, Solletia.Basic.CodeDom.Enum.GetValueByDescription(typeof(enm_Test), "Prvý"));
		// An unknown description gives string.Empty rather than null or an exception.
		Assert.Equal(string.Empty, Solletia.Basic.CodeDom.Enum.GetValueByDescription(typeof(enm_Test), "Iný"));

		Assert.Equal("Druhý", enm_Test.Second.GetDescription());
		Assert.Null(enm_Test.Third.GetDescription());
	}

	[Fact]
	public void ReDimPreserve_GrowsAndShrinks()
	{
		int[] values = { 1, 2, 3 };
		// Growing keeps the existing items and fills new slots with the element default, 0 for
		// int; shrinking drops items from the end.
		Common.ReDimPreserve(ref values, 5);
		Assert.Equal(new[] { 1, 2, 3, 0, 0 }, values);
		Common.ReDimPreserve(ref values, 2);
		Assert.Equal(new[] { 1, 2 }, values);
	}

	[Fact]
	public void UniversalPropertyComparer_SortsByProperty()
	{
		var a = new Row { Number = 10, Date = new DateTime(2025, 3, 1), Name = "beta" };
		var b = new Row { Number = 2, Date = new DateTime(2025, 1, 1), Name = "gama" };
		var c = new Row { Number = 7, Date = new DateTime(2025, 2, 1), Name = "alfa" };
		// The null entry checks where a missing row goes: first when ascending, last when
		// descending.
		var rows = new List<Row> { a, b, null, c };

		rows.Sort(new UniversalPropertyComparer<Row>("Number"));
		Assert.Equal(new[] { null, b, c, a }, rows);
		rows.Sort(new UniversalPropertyComparer<Row>("Number", ListSortDirection.Descending));
		Assert.Equal(new[] { a, c, b, null }, rows);
		rows.Sort(new UniversalPropertyComparer<Row>("Date"));
		Assert.Equal(new[] { null, b, c, a }, rows);
		// Descending by name orders gama, beta, alfa, which is b, a, c.
		rows.Sort(new UniversalPropertyComparer<Row>("Name", ListSortDirection.Descending));
		Assert.Equal(new[] { b, a, c, null }, rows);

		a.Paid = new DateTime(2025, 3, 1);
		c.Paid = new DateTime(2025, 1, 1);
		var paid = new List<Row> { a, b, c };
		// b has no Paid value and sorts ahead of both dated rows; c's earlier date comes before
		// a's.
		paid.Sort(new UniversalPropertyComparer<Row>("Paid"));
		Assert.Equal(new[] { b, c, a }, paid);
		// An unknown property name must end in InvalidOperationException, the type List.Sort uses
		// to wrap an exception thrown by its comparer.
		Assert.Throws<InvalidOperationException>(() => paid.Sort(new UniversalPropertyComparer<Row>("Unknown")));
	}

	[Fact]
	public void HtmlDocumentBuilder_BuildsFormattedParagraphs()
	{
		var builder = new HtmlTextBuilder.HtmlDocumentBuilder();
		// The default format applies to text added without its own format. The later text given an
		// explicit format gets Arial 12px black, not Roboto, so an explicit format does not
		// inherit from the default.
		builder.SetDefaultFormat(new HtmlTextBuilder.HtmlFormat { FontName = "Roboto", FontSize = 20, Color = "#FFFFFF" });
		// Text is HTML-encoded, so the angle brackets come out as &lt; and &gt;.
		builder.AddText("Spolu <EUR>");
		builder.AddBoldText("12.50");
		builder.NewParagraph(HtmlTextBuilder.HtmlParagraph.ParagraphAlign.Center);
		builder.AddText("Ďakujeme", new HtmlTextBuilder.HtmlFormat { IsItalic = true, IsUnderline = true });
		// The image goes into its own paragraph, keeps the center alignment of the previous one,
		// and gets an 8px bottom margin instead of 4px.
		builder.AddImageBase64("AAAA", widthPx: 40);
		// An empty Base64 string adds nothing; the expected body has only one image.
		builder.AddImageBase64("");

		string body = builder.BuildBodyHtml();
		Assert.Equal(
			"<p style=\"margin:0; margin-bottom:4px; text-align:left;\"><span style=\"font-family:Roboto;font-size:20px;color:#FFFFFF;\">Spolu &lt;EUR&gt;</span>"
			+ "<span style=\"font-family:Roboto;font-size:20px;color:#FFFFFF;font-weight:bold;\">12.50</span></p>" + Environment.NewLine
			+ "<p style=\"margin:0; margin-bottom:4px; text-align:center;\"><span style=\"font-family:Arial;font-size:12px;color:#000000;font-style:italic;text-decoration:underline;\">Ďakujeme</span></p>" + Environment.NewLine
			+ "<p style=\"margin:0; margin-bottom:8px; text-align:center;\"><img src=\"data:image/png;base64,AAAA\" width=\"40\" /></p>" + Environment.NewLine,
			body);
		// The title is HTML-encoded like body text.
		Assert.Contains("<title>Bill &amp; &lt;payment&gt;</title>", builder.BuildDocumentHtml("Bill & <payment>"));
	}
}
