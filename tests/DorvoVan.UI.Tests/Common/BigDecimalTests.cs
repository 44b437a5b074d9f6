/*
 * Checks the arbitrary-precision BigDecimal type and the formatting helpers the pages use. The
 * cases cover parsing and normalised text, exact arithmetic across exponents, comparison with
 * doubles, rounding modes, truncating division, culture-specific display, and round trips through
 * form text. Every expected value is written as decimal text and parsed with D, so results are
 * compared as values rather than as strings.
 */
using System.Globalization;
using DorvoVan.Numerics;
using DorvoVan.UI.Common.Extensions;
using Xunit;

namespace DorvoVan.UI.Tests.Common;

public class BigDecimalTests
{
    /// <summary>
    /// Parses with BigDecimal.Parse, which throws FormatException on text that is not a number.
    /// </summary>
    private static BigDecimal D(string value) => BigDecimal.Parse(value);

    [Theory]
    [InlineData("-1234.5678", "-1234.5678")]
    [InlineData("+0.10", "0.1")]
    [InlineData("1.5E-7", "0.00000015")]
    [InlineData("12e2", "1200")]
    [InlineData("-0.000", "0")]
    public void Parse_normalises_and_ToString_reads_back_to_the_same_value(string text, string expected)
    {
        var value = D(text);

        Assert.Equal(expected, value.ToString());
        // Parsing the printed text must give back an equal value.
        Assert.Equal(value, D(value.ToString()));
    }

    [Theory]
    [InlineData("")]
    [InlineData("1.2.3")]
    [InlineData("1e")]
    public void Parse_rejects_text_that_is_no_number(string text)
    {
        Assert.Throws<FormatException>(() => D(text));
    }

    /// <summary>
    /// Exponents are aligned exactly: 1E3 + 1E-3 is 1000.001. Scale does not matter for equality,
    /// so 0.5 − 0.50 is 0.
    /// </summary>
    [Theory]
    [InlineData("1E3", "+", "1E-3", "1000.001")]
    [InlineData("1", "-", "0.001", "0.999")]
    [InlineData("0.5", "-", "0.50", "0")]
    [InlineData("-1.5", "*", "0.02", "-0.03")]
    public void Arithmetic_is_exact_across_exponents(string left, string op, string right, string expected)
    {
        var result = op switch
        {
            "+" => D(left) + D(right),
            "-" => D(left) - D(right),
            _ => D(left) * D(right)
        };

        Assert.Equal(D(expected), result);
    }

    [Theory]
    [InlineData("0.3", 0.1 + 0.2, -1)]
    [InlineData("0.0000001", 1E-07, 0)]
    [InlineData("0.010001", 0.01, 1)]
    public void Compares_with_doubles_by_their_shortest_decimal_text(string value, double other, int expectedSign)
    {
        Assert.Equal(expectedSign, BigDecimal.Compare(D(value), other));
        Assert.Equal(expectedSign < 0, D(value) < other);
        Assert.Equal(expectedSign <= 0, D(value) <= other);
    }

    /// <summary>
    /// ToEven sends 2.5 to 2 and −3.5 to −4. At 8 decimals, ToNegativeInfinity moves −1.000000001
    /// down to −1.00000001 while ToPositiveInfinity moves it up to −1. A value with fewer decimals
    /// than asked, such as 1.5 at 2, is left as it is.
    /// </summary>
    [Theory]
    [InlineData("2.5", 0, MidpointRounding.ToEven, "2")]
    [InlineData("-3.5", 0, MidpointRounding.ToEven, "-4")]
    [InlineData("-2.5", 0, MidpointRounding.AwayFromZero, "-3")]
    [InlineData("2.49", 0, MidpointRounding.AwayFromZero, "2")]
    [InlineData("1.999999999", 8, MidpointRounding.ToZero, "1.99999999")]
    [InlineData("-1.000000001", 8, MidpointRounding.ToNegativeInfinity, "-1.00000001")]
    [InlineData("-1.000000001", 8, MidpointRounding.ToPositiveInfinity, "-1")]
    [InlineData("1.5", 2, MidpointRounding.ToZero, "1.5")]
    public void Round_follows_the_midpoint_mode(string value, int decimals, MidpointRounding mode, string expected)
    {
        Assert.Equal(D(expected), D(value).Round(decimals, mode));
    }

    [Theory]
    [InlineData("0.5", "100.5", 6, "0.004975")]
    [InlineData("-1", "3", 2, "-0.33")]
    [InlineData("5", "2000", 2, "0")]
    public void DivideTrunc_cuts_toward_zero_at_the_precision(string dividend, string divisor, int precision, string expected)
    {
        Assert.Equal(D(expected), BigDecimal.DivideTrunc(D(dividend), D(divisor), precision));
    }

    [Theory]
    [InlineData("1234.5", "N2######", "en-US", "1,234.50")]
    [InlineData("0.123456789", "N2######", "en-US", "0.12345679")]
    [InlineData("-1234.5678", "N2######", "de-DE", "-1.234,5678")]
    [InlineData("1234567.5", "N2######", "en-IN", "12,34,567.50")]
    [InlineData("100", "N0########", "en-US", "100")]
    [InlineData("1234.5", "N0", "en-US", "1,235")]
    [InlineData("1234567.891", "N2", "fr-FR", "1\u202F234\u202F567,89")]
    public void ToStringCustom_shows_amounts_as_the_pages_ask(string value, string format, string culture, string expected)
    {
        Assert.Equal(expected, D(value).ToStringCustom(format, CultureInfo.GetCultureInfo(culture)));
    }

    [Theory]
    [InlineData("1234.565", "en-US", null)]
    [InlineData("-1234.5", "en-US", 2)]
    [InlineData("-1234.5", "de-DE", null)]
    [InlineData("1234567.891", "fr-FR", 0)]
    [InlineData("-5", "nl-NL", null)]
    [InlineData("1234.5", "ja-JP", null)]
    public void Local_currency_of_a_BigDecimal_matches_the_same_decimal(string value, string culture, int? decimals)
    {
        // The BigDecimal overload must give the same currency text as decimal's, for every culture
        // and decimals setting listed.
        var cultureInfo = CultureInfo.GetCultureInfo(culture);

        Assert.Equal(decimal.Parse(value, CultureInfo.InvariantCulture).ToLocalCurrency(cultureInfo, decimals),
            D(value).ToLocalCurrency(cultureInfo, decimals));
    }

    [Theory]
    [InlineData("-1234.000001", "de-DE")]
    [InlineData("1234567.5", "fr-FR")]
    [InlineData("-0.5", "sv-SE")]
    [InlineData("0.00000001", "en-US")]
    public void Amount_written_for_the_form_reads_back_through_the_invariant_text(string value, string culture)
    {
        var cultureInfo = CultureInfo.GetCultureInfo(culture);

        // Writes the value with all of its decimals in the culture's format, converts that text to
        // invariant form, and parses it. For example, de-DE text uses a comma as the decimal
        // point. The parsed value must equal the original.
        var written = D(value).ToStringAllDecimalsNumber(cultureInfo);

        Assert.Equal(D(value), BigDecimal.Parse(written.ConvertNumberToInvariantCulture(cultureInfo)));
    }
}
