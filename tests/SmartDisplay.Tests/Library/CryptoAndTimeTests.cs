/*
 * Checks symmetric text encryption with each supported algorithm, fixed MD5 and SHA-1 hashes, and
 * the tick-count arithmetic in Time, which wraps like a 32-bit counter.
 */
using Solletia.Basic.Security;
using Solletia.Basic.Timers;
using Xunit;

namespace SmartDisplay.Tests.Library;

public class CryptoAndTimeTests
{
	[Theory]
	[InlineData(Crypto.PDSAEncryptionTypes.DES)]
	[InlineData(Crypto.PDSAEncryptionTypes.RC2)]
	[InlineData(Crypto.PDSAEncryptionTypes.Rijndeal)]
	public void EncryptText_DecryptText_RoundTrip(Crypto.PDSAEncryptionTypes u_Type)
	{
		string encrypted = Crypto.EncryptText("Zákaznícky displej 1", "kľúč", u_Type);

		Assert.False(string.IsNullOrEmpty(encrypted));
		Assert.NotEqual("Zákaznícky displej 1", encrypted);
		Assert.Equal("Zákaznícky displej 1", Crypto.DecryptText(encrypted, "kľúč", u_Type));
		// A wrong key yields null from DecryptText rather than an exception, and a null key makes
		// EncryptText return null.
		Assert.Null(Crypto.DecryptText(encrypted, "iný kľúč", u_Type));
		Assert.Null(Crypto.EncryptText("Zákaznícky displej 1", null, u_Type));
	}

	[Fact]
	public void EncryptText_EmptyText()
	{
		// Empty text encrypts to null, while null input decrypts to an empty string, so the two
		// directions use different empty results.
		Assert.Null(Crypto.EncryptText("", "kľúč"));
		Assert.Equal(string.Empty, Crypto.DecryptText(null, "kľúč"));
	}

	[Fact]
	public void Hashes_OfKnownText()
	{
		// Fixed expected digests; any change to the text encoding or to the output format of the
		// hash breaks them.
		Assert.Equal("i3cNWPIAe0j8RbAwrBZlEQ==", Crypto.GetHashMD5_Text("OBERON"));
		Assert.Equal("mWXkO+6Aje8ZOtuVnqCHV2Jw1/k=", Crypto.GetHashSHA1_Text("OBERON"));
	}

	[Fact]
	public void AddTime_DiffTime_AcrossOverflow()
	{
		// Addition wraps: int.MaxValue + 1 becomes int.MinValue, and 1999999999 + 1999999999 =
		// 3999999998, minus 2^32, gives -294967298.
		Assert.Equal(int.MinValue, Time.AddTime(int.MaxValue, 1));
		Assert.Equal(-294967298, Time.AddTime(1999999999, 1999999999));
		Assert.Equal(1, Time.DiffTime(2000000000, 1999999999));
		// DiffTime subtracts with the same wrap, so int.MinValue minus int.MaxValue is 1: a
		// counter that just rolled over reads as one tick later.
		Assert.Equal(1, Time.DiffTime(int.MinValue, int.MaxValue));
		Assert.Equal(-1, Time.DiffTime(int.MaxValue, int.MinValue));
	}

	[Fact]
	public void IsTimeOut_MeasuresFromStart()
	{
		Assert.False(Time.IsTimeOut(Environment.TickCount, 60000));
		// A start 5000 ms before now with a 1000 ms limit must time out. AddTime keeps the
		// subtraction from overflowing when the tick count is near int.MinValue.
		Assert.True(Time.IsTimeOut(Time.AddTime(Environment.TickCount, -5000), 1000));
	}
}
