using System.Globalization;
using DorvoVan.Numerics;

namespace DorvoVan.UI.Common.Extensions;

/// <summary>
/// Amount formatting in the user's culture. Without a decimals argument the culture's own
/// currency decimals are used.
/// </summary>
public static class NumberExtensions
{
    private const char TeaseDigit = 'X';

    public static string ToLocalCurrency(this double value, CultureInfo cultureInfo, int? decimals = null)
        => value.ToString(CurrencyFormat(decimals), cultureInfo);

    public static string ToLocalCurrency(this decimal value, CultureInfo cultureInfo, int? decimals = null)
        => value.ToString(CurrencyFormat(decimals), cultureInfo);

    public static string ToLocalCurrency(this BigDecimal value, CultureInfo cultureInfo, int? decimals = null)
        => value.ToString(CurrencyFormat(decimals), cultureInfo);

    /// <summary>
    /// The amount as currency without decimals and with every digit masked, e.g. "$X,XXX" for
    /// 1234.56 in en-US: it tells that there is a figure, not what it is.
    /// </summary>
    public static string ToTeaseLocalCurrency(this double value, CultureInfo cultureInfo)
        => MaskDigits(value.ToString("C0", cultureInfo));

    public static string ToTeaseLocalCurrency(this BigDecimal value, CultureInfo cultureInfo)
        => MaskDigits(value.ToString("C0", cultureInfo));

    /// <summary>
    /// A value already given in percent, e.g. 12.5 with 2 decimals gives "12.50%" in en-US.
    /// </summary>
    public static string ToLocalPercentage(this double value, CultureInfo cultureInfo, int decimals)
        => (value / 100).ToString("P" + decimals, cultureInfo);

    public static double RoundValue(this double value, int decimals, MidpointRounding mode = MidpointRounding.AwayFromZero)
        => Math.Round(value, decimals, mode);

    /// <summary>
    /// The number with all its decimals and the culture's decimal separator, without grouping,
    /// e.g. "1234,000001" in de-DE; ConvertNumberToInvariantCulture reads it back.
    /// </summary>
    public static string ToStringAllDecimalsNumber(this BigDecimal value, IFormatProvider formatProvider)
        => value.ToString(null, formatProvider);

    private static string CurrencyFormat(int? decimals) => decimals is null ? "C" : "C" + decimals;

    private static string MaskDigits(string formatted)
        => new(formatted.Select(c => char.IsDigit(c) ? TeaseDigit : c).ToArray());
}
