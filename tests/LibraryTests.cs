using System.Collections.Generic;
using SolvoTix;
using Xunit;

/// <summary>
/// The plain helpers of the first commit that need no scene: CCrypt, CMathUtils, ExtensionForCollections.
/// </summary>
public class LibraryTests
{
	const string KEY = "0123456789abcdef0123456789abcdef";
	const string IV = "fedcba9876543210";

	[Fact]
	public void CryptRoundTripsAndAWrongKeyGivesNull()
	{
		string crypted = CCrypt.GetCrypted("health=100;armor=20", KEY, IV);

		Assert.NotEqual("health=100;armor=20", crypted);
		Assert.Equal("health=100;armor=20", CCrypt.GetDecrypted(crypted, KEY, IV));
		Assert.Null(CCrypt.GetDecrypted(crypted, "ffffffffffffffffffffffffffffffff", IV));
		Assert.Null(CCrypt.GetDecrypted("not base64!", KEY, IV));
	}

	[Fact]
	public void SafeDivisionGivesZeroForAZeroDivisorAndTruncates()
	{
		Assert.Equal(0f, CMathUtils.SafeDivision(5f, 0f));
		Assert.Equal(2.5f, CMathUtils.SafeDivision(5f, 2f));
		Assert.Equal(0, CMathUtils.SafeDivision(5, 0));
		Assert.Equal(-3, CMathUtils.SafeDivision(-7, 2));
	}

	[Fact]
	public void FormattedNumbersAreGroupedByThree()
	{
		Assert.Equal("999", 999.ToFormatedString());
		Assert.Equal("1 234 567", 1234567.ToFormatedString());
		Assert.Equal("-1 234", (-1234).ToFormatedString());
		Assert.Equal("1 235", 1234.6f.ToFormatedString());
		Assert.Equal("0", 0.4f.ToFormatedString());
		Assert.Equal("9 223 372 036 854 775 807", long.MaxValue.ToFormatedString());
	}

	[Fact]
	public void RandomValuePicksOnlyFromTheCollection()
	{
		int[] values = { 3, 5, 7 };
		var dictionary = new Dictionary<string, int> { { "a", 1 }, { "b", 2 } };

		for (int i = 0; i < 50; i++)
		{
			Assert.Contains(values.RandomValue(), values);
			Assert.Equal(5, values.RandomValue(1, 2));
			Assert.Contains((int)((System.Array)values).RandomValue(), values);
			Assert.Contains(new List<int>(values).RandomValue(), values);
			Assert.Contains(dictionary.RandomKey(), dictionary.Keys);
			Assert.Contains(dictionary.RandomValue(), dictionary.Values);
		}
	}
}
