/*
 * FluentValidation base with helpers that check text as a number, a positive number, a currency
 * amount, a percent or a year. Parsing uses the invariant culture unless a culture is passed.
 */
using System.Globalization;
using FluentValidation;

namespace DorvoVan.UI.Blazor.Components.Base;

public class CLValidatorBase<T> : AbstractValidator<T>
{
    /// <summary>
    /// FluentValidation fills {PropertyName} with the failing property's name.
    /// </summary>
    protected const string DecimalValidationError = "{PropertyName} must be a valid number";

    protected const string PositiveDecimalValidationError = "{PropertyName} must be a valid positive number";

    private const int MinYear = 2009;

    private static CultureInfo DefaultCultureInfo => CultureInfo.InvariantCulture;

    /// <summary>
    /// NumberStyles.Number allows a sign, thousands separators and a decimal point, so "1,234.5"
    /// passes under the invariant culture but "$5" does not.
    /// </summary>
    private static (bool IsValid, decimal ParsedValue) TryParseDecimal(string value,
        CultureInfo cultureInfo = null) =>
        (decimal.TryParse(value, NumberStyles.Number, cultureInfo ?? DefaultCultureInfo, out var result), result);

    /// <summary>
    /// Currency style also accepts the culture's currency symbol, so "$12.50" passes with en-US.
    /// </summary>
    private static (bool IsValid, decimal ParsedValue) TryParseCurrency(string value,
        CultureInfo cultureInfo = null) =>
        (decimal.TryParse(value, NumberStyles.Currency, cultureInfo ?? DefaultCultureInfo, out var result), result);

    protected static bool BeAValidDecimal(string value) => TryParseDecimal(value).IsValid;

    protected static bool BeAValidDecimal(string value, CultureInfo cultureInfo) =>
        TryParseDecimal(value, cultureInfo).IsValid;

    protected static bool BeAValidPositiveDecimal(string value, CultureInfo cultureInfo)
    {
        var (isValid, parsedValue) = TryParseDecimal(value, cultureInfo);
        return isValid && parsedValue > 0m;
    }

    protected static bool BeAValidPercent(string value)
    {
        // NumberStyles.Any also accepts exponents; 0 and 100 are inside the range, while 100.01 is
        // not.
        var isValid = decimal.TryParse(value, NumberStyles.Any, DefaultCultureInfo, out decimal result);

        return isValid && result is >= 0m and <= 100m;
    }

    protected static bool BeAValidYear(string value)
    {
        // The parse outcome is not checked, and failed text leaves 0, which is below MinYear. So
        // "abc" and "2008" fail while "2009" passes.
        int.TryParse(value, NumberStyles.Any, DefaultCultureInfo, out var result);

        return result >= MinYear;
    }

    protected static bool BeAValidCurrencyValue(string value, CultureInfo cultureInfo)
    {
        var (isValid, parsedValue) = TryParseCurrency(value, cultureInfo);
        return isValid && parsedValue > 0m;
    }
}
