/*
 * Checks color conversions between hex, HSL and a delimited text form, the black-or-white contrast
 * choice, hue distance, and the two payment link builders. The builders are fluent: each With call
 * validates its own argument and throws ArgumentException at once. Build then checks that required
 * parameters are present and names the missing one in its message.
 */
using System.Drawing;
using Solletia.Basic.Drawing;
using Solletia.Basic.Drawing.QRCode.Data.PayMe;
using Xunit;

namespace SmartDisplay.Tests.Library;

public class DrawingTests
{
	private const string CONST_IBAN = "SK3112000000198742637541";

	[Fact]
	public void Hex_ToColor_AndBack()
	{
		// A 3-digit hex expands each digit (F, 8, 0 become FF, 88, 00) with full alpha. A 4-digit
		// form puts alpha first, so 8 becomes 0x88.
		Assert.Equal(Color.FromArgb(255, 255, 136, 0).ToArgb(), Colors.Convert_Hex_ToColor("#F80").ToArgb());
		Assert.Equal(Color.FromArgb(0x88, 255, 136, 0).ToArgb(), Colors.Convert_Hex_ToColor("8F80").ToArgb());
		Assert.Equal(Color.FromArgb(255, 30, 144, 255).ToArgb(), Colors.Convert_Hex_ToColor("#1E90FF").ToArgb());
		// 8-digit input is AARRGGBB, and lowercase digits are accepted.
		Assert.Equal(Color.FromArgb(0x80, 30, 144, 255).ToArgb(), Colors.Convert_Hex_ToColor("801e90ff").ToArgb());
		// Unparsable input falls back to black instead of throwing.
		Assert.Equal(Color.Black.ToArgb(), Colors.Convert_Hex_ToColor("#XYZ").ToArgb());

		// With true the result is #RRGGBB without alpha. By default it is AARRGGBB in uppercase,
		// with no '#'.
		Assert.Equal("#1E90FF", Colors.Convert_Color_ToHex(Color.FromArgb(30, 144, 255), true));
		Assert.Equal("801E90FF", Colors.Convert_Color_ToHex(Color.FromArgb(0x80, 30, 144, 255)));
	}

	[Fact]
	public void Hsl_RoundTrip()
	{
		foreach (Color color in new[] { Color.FromArgb(30, 144, 255), Color.FromArgb(200, 50, 50), Color.FromArgb(20, 160, 60), Color.FromArgb(90, 90, 90) })
		{
			// Both routes, through Convert_Color_ToHSL and through stc_HSL built from a hex
			// string, must return the exact color; the gray case covers zero saturation.
			Assert.Equal(color.ToArgb(), Colors.Convert_HSL_ToColor(Colors.Convert_Color_ToHSL(color)).ToArgb());
			Assert.Equal(color.ToArgb(), new Colors.stc_HSL(Colors.Convert_Color_ToHex(color)).ToColor().ToArgb());
		}
	}

	[Fact]
	public void GetContrastColorBlackWhite_PicksReadableText()
	{
		Assert.Equal(Color.Black.ToArgb(), Colors.GetContrastColorBlackWhite(Color.White).ToArgb());
		Assert.Equal(Color.White.ToArgb(), Colors.GetContrastColorBlackWhite(Color.Black).ToArgb());
		Assert.Equal(Color.White.ToArgb(), Colors.GetContrastColorBlackWhite(Color.Navy).ToArgb());
		Assert.Equal(Color.Black.ToArgb(), Colors.GetContrastColorBlackWhite(Color.Yellow, true).ToArgb());
		// Orange (255, 100, 0) still gets black text.
		Assert.Equal(Color.Black.ToArgb(), Colors.GetContrastColorBlackWhite(Color.FromArgb(255, 100, 0)).ToArgb());
	}

	[Fact]
	public void HueDistance_AroundTheCircle()
	{
		// Hue runs from 0 to 1 around a circle, so 0.95 and 0.05 are 0.1 apart across the wrap,
		// not 0.9.
		Assert.Equal(0.1, Colors.stc_HSL.HueDistance(0.95, 0.05), 6);
		Assert.Equal(0.3, Colors.stc_HSL.HueDistance(0.2, 0.5), 6);
	}

	[Fact]
	public void ColorToString_ColorFromString()
	{
		Color color = Color.FromArgb(10, 20, 30, 40);
		// The text form is A;R;G;B, with alpha first.
		Assert.Equal("10;20;30;40", Drawing.ColorToString(color));
		// Color.Empty gives null rather than a string of zeros.
		Assert.Null(Drawing.ColorToString(Color.Empty));
		Assert.Equal(color.ToArgb(), Drawing.ColorFromString("10;20;30;40", Color.Red).ToArgb());
		// Three comma-separated parts are read as an opaque RGB color.
		Assert.Equal(Color.FromArgb(20, 30, 40).ToArgb(), Drawing.ColorFromString("20,30,40", Color.Red).ToArgb());
		// Too few parts, non-numeric parts or null input return the fallback color itself.
		Assert.Equal(Color.Red, Drawing.ColorFromString("1;2", Color.Red));
		Assert.Equal(Color.Red, Drawing.ColorFromString("a;b;c", Color.Red));
		Assert.Equal(Color.Red, Drawing.ColorFromString(null, Color.Red));
	}

	[Fact]
	public void PayMeV1_BuildsLinkAndChecksParameters()
	{
		Uri link = PaymentLinkBuilderV1.Create().WithIBAN(CONST_IBAN).WithAmount(12.5M).WithCurrencyCode("EUR")
			.WithCreditorName("Kaviareň").WithMessage("Účet 15").RemoveDiacritical().Build();
		Assert.Equal($"https://payme.sk/?V=1&IBAN={CONST_IBAN}&AM=12.50&CC=EUR&CN=Kaviaren&MSG=Ucet+15", link.AbsoluteUri);

		// Each invalid argument is rejected as soon as its With method runs: a short IBAN, a zero
		// amount, or a currency other than EUR.
		Assert.Throws<ArgumentException>(() => PaymentLinkBuilderV1.Create().WithIBAN("SK31120000"));
		Assert.Throws<ArgumentException>(() => PaymentLinkBuilderV1.Create().WithAmount(0));
		Assert.Throws<ArgumentException>(() => PaymentLinkBuilderV1.Create().WithCurrencyCode("CZK"));
		// Build without a creditor name fails and names the missing parameter CN.
		var ex = Assert.Throws<ArgumentException>(() => PaymentLinkBuilderV1.Create().WithIBAN(CONST_IBAN).WithAmount(1M).WithCurrencyCode("EUR").Build());
		Assert.Contains("'CN'", ex.Message);
	}

	[Fact]
	public void PayMeV2_BuildsLinkAndChecksParameters()
	{
		Uri link = PaymentLinkBuilderV2.Create(PaymentType.e_Commerce).WithIBAN(CONST_IBAN).WithAmount(7M).WithCurrencyCode("EUR")
			.WithPaymentIdentification("/VS123").WithCreditorName("Obchod").Build();
		// The slash in the payment identification is percent-encoded.
		Assert.Equal($"https://payme.sk/2/e/PME?IBAN={CONST_IBAN}&AM=7.00&CC=EUR&PI=%2fVS123&CN=Obchod", link.AbsoluteUri);

		// The static QR type accepts a zero amount and an empty currency and identification, and
		// leaves all three out of the link.
		Uri staticLink = PaymentLinkBuilderV2.Create(PaymentType.q_StaticQrPayment).WithIBAN(CONST_IBAN).WithAmount(0).WithCurrencyCode("")
			.WithPaymentIdentification("").WithCreditorName("Obchod").Build();
		Assert.Equal($"https://payme.sk/2/q/PME?IBAN={CONST_IBAN}&CN=Obchod", staticLink.AbsoluteUri);

		Assert.Throws<ArgumentException>(() => PaymentLinkBuilderV2.Create(PaymentType.e_Commerce).WithIBAN("SK3112000000198742637541X"));
		// The e-commerce type, unlike the static one, rejects a zero amount.
		Assert.Throws<ArgumentException>(() => PaymentLinkBuilderV2.Create(PaymentType.e_Commerce).WithAmount(0));
		// A missing amount is caught by Build and reported as AM.
		var ex = Assert.Throws<ArgumentException>(() => PaymentLinkBuilderV2.Create(PaymentType.e_Commerce).WithIBAN(CONST_IBAN).WithCreditorName("Obchod").Build());
		Assert.Contains("'AM'", ex.Message);
	}
}
