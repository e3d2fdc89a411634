/*
 * Checks OnChangeGoldNumber's short form of a decimal gold string: one decimal, cut rather than
 * rounded (1999 gives 1.9k), and an exact power staying in the lower unit (1000000 gives 1000.0k).
 */
using Xunit;

public class MathChangeTests
{
    [Fact]
    public void GoldShowsInUnitsWithOneDecimal()
    {
        Assert.Equal("12.3k", MathChange.OnChangeGoldNumber("12345"));
    }

    [Theory]
    [InlineData("1000", "1000")]
    [InlineData("1999", "1.9k")]
    [InlineData("1000000", "1000.0k")]
    [InlineData("1000000000000000000000000000001", "999.9ae")]
    [InlineData("1000000000000000000000000000000", "1000.0ae")]
    public void UnitsStartAboveTheirPowerAndDoNotRound(string total, string shown)
    {
        Assert.Equal(shown, MathChange.OnChangeGoldNumber(total));
    }
}
