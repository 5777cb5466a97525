/*
 * Checks three static helpers of CookieCllikerScript: Japanese unit text for big numbers,
 * BigInteger hit points scaled to float, and the 15 percent rise of an experience cost.
 */
using System.Numerics;
using Xunit;

public class CookieCllikerScriptTests
{
	[Theory]
	[InlineData("0", "0")]
	[InlineData("9999", "9999")]
	[InlineData("10000", "1万")]
	[InlineData("12345678", "1234万5678")]
	[InlineData("123456789", "1億2345万")]
	[InlineData("100000000", "1億")]
	[InlineData("100050000", "1億5万")]
	[InlineData("1000000000000", "1兆")]
	[InlineData("1234", "1234無量大数", 68)]
	[InlineData("1234567", "1234567無量大数", 68)]
	public void ToJPUnitShowsTheTopGroupAndTheOneBelow(string number, string expected, int zeros = 0)
	{
		// Zeros are appended to the digits, so "1234" with 68 becomes a 72-digit value.
		Assert.Equal(expected, CookieCllikerScript.toJPUnit(new BigInteger(number + new string('0', zeros))));
	}

	[Fact]
	public void TekiHpFitsFloatAndAHitKeepsItsShare()
	{
		Assert.Equal(4000f, CookieCllikerScript.tekiHp(4000));
		Assert.Equal(40f, CookieCllikerScript.tekiHpMinusDamege(40));

		BigInteger hp = new BigInteger("5" + new string('0', 40));
		float max = CookieCllikerScript.tekiHp(hp);
		Assert.False(float.IsInfinity(max));
		float hit = CookieCllikerScript.tekiHpMinusDamege(hp / 4);
		// 5 followed by 40 zeros is beyond float's range of about 3.4e38, yet a quarter of it must
		// still map to a quarter of the maximum.
		Assert.Equal(0.25, hit / max, 5);
	}

	[Fact]
	public void KeikentiryouUpAddsFifteenPercent()
	{
		Assert.Equal("17", CookieCllikerScript.KeikentiryouUp(15).ToString());
		Assert.Equal("115000", CookieCllikerScript.KeikentiryouUp(100000).ToString());
	}
}
