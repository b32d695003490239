/*
 * Calls Tools.isSubscriptionActive directly for three outcomes: a code it treats as not
 * configured, input that fails while decoding, and chunks that decode to no date. Each case
 * expects isActive to be false; the check puts a state word in the company field except in the
 * not-configured case, which keeps the company given.
 */
using Xunit;

namespace quaroNix.Tests;

public class ToolsTests
{
    [Fact]
    public void NotConfiguredCodeSkipsTheCheck()
    {
        var result = Tools.isSubscriptionActive("Example Company", "", "1000000000000000000000001", "product");
        Assert.False(result.isActive);
        Assert.Equal("Not Configured", result.LogMessage);
        Assert.Equal("Example Company", result.company);
    }

    /// <summary>
    /// Both inputs must fail inside decoding rather than produce a date.
    /// </summary>
    [Theory]
    [InlineData("", "1582800111111")] // empty company
    [InlineData("ab", "15828")] // subscription too short
    public void FailureWhileDecodingIsUnlicensed(string company, string subscription)
    {
        var result = Tools.isSubscriptionActive(company, "", subscription, "product");
        Assert.False(result.isActive);
        Assert.Equal("UNLICENSED", result.company);
        Assert.Contains("exception error", result.LogMessage);
    }

    [Fact]
    public void ChunksThatDecodeToNoDateAreExpired()
    {
        // "ab" has checksum 47169, and 158280 - 47169 = 111111: six one-digit chunks, none a whole character.
        var result = Tools.isSubscriptionActive("ab", "", "1582800111111", "product");
        Assert.False(result.isActive);
        Assert.Equal("EXPIRED", result.company);
        Assert.Equal(DateTime.MinValue, result.ValidUntil);
    }
}
