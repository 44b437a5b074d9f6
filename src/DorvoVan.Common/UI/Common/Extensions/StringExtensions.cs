using System.Globalization;
using DorvoVan.Numerics;

namespace DorvoVan.UI.Common.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Reads an invariant-culture number such as "-1234.5" or "1E-7"; null, empty or unreadable
    /// text gives 0.
    /// </summary>
    public static double ToDouble(this string? value)
        => double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : 0;

    /// <summary>
    /// Reads an invariant-culture number at full precision.
    /// </summary>
    public static BigDecimal ToBigDecimal(this string value) => BigDecimal.Parse(value);

    /// <summary>
    /// The upper-cased first letter of each part between separators, e.g. "jane doe" with " "
    /// gives "JD"; null gives an empty string.
    /// </summary>
    public static string GetInitials(this string? value, string propertySeparator)
    {
        if (string.IsNullOrWhiteSpace(value)) return string.Empty;

        return string.Concat(value
            .Split(propertySeparator, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(part => char.ToUpperInvariant(part[0])));
    }

    /// <summary>
    /// The first <paramref name="maxLength"/> characters; shorter text is returned as it is.
    /// </summary>
    public static string? Truncate(this string? value, int maxLength)
        => value is null || value.Length <= maxLength ? value : value[..maxLength];

    /// <summary>
    /// Appends the plural "s" when the condition holds: "transaction" becomes "transactions".
    /// </summary>
    public static string PluralizeIf(this string word, bool condition) => condition ? word + "s" : word;

    /// <summary>
    /// Rewrites a number typed in <paramref name="culture"/> (e.g. "1.234,5" in de-DE) in the
    /// invariant form ("1234.5"): group separators and spaces are dropped, the decimal separator
    /// becomes "." and the culture's minus sign "-".
    /// </summary>
    public static string ConvertNumberToInvariantCulture(this string value, CultureInfo culture)
    {
        if (string.IsNullOrEmpty(value)) return value;

        var numberFormat = culture.NumberFormat;
        var result = value.Trim();

        if (!string.IsNullOrEmpty(numberFormat.NumberGroupSeparator))
            result = result.Replace(numberFormat.NumberGroupSeparator, string.Empty);

        result = new string(result.Where(c => !char.IsWhiteSpace(c)).ToArray());

        if (numberFormat.NumberDecimalSeparator != ".")
            result = result.Replace(numberFormat.NumberDecimalSeparator, ".");

        if (numberFormat.NegativeSign != "-")
            result = result.Replace(numberFormat.NegativeSign, "-");

        return result;
    }

    /// <summary>
    /// The text before the first <paramref name="delimiter"/>, or the whole text when it has
    /// none: "jane.doe@example.com" with '@' gives "jane.doe".
    /// </summary>
    public static string? GetSubstringBeforeDelimiterOrDefault(this string? value, char delimiter)
    {
        if (value is null) return null;

        var index = value.IndexOf(delimiter);
        return index < 0 ? value : value[..index];
    }

    public static string CapitalizeFirstLetter(this string? value)
        => string.IsNullOrEmpty(value) ? string.Empty : char.ToUpper(value[0]) + value[1..];

    /// <summary>
    /// The Guid the text spells, or null when it is not one.
    /// </summary>
    public static Guid? ToGuid(this string? value) => Guid.TryParse(value, out var result) ? result : null;
}
