namespace DorvoVan.UI.Common.Services.CultureInfo;

public class CultureInfoProvider : ICultureInfoProvider
{
    private static readonly System.Globalization.CultureInfo UsCulture =
        System.Globalization.CultureInfo.GetCultureInfo("en-US");

    public System.Globalization.CultureInfo UsCultureInfo() => UsCulture;

    /// <summary>
    /// Negative amounts are written with a minus sign, never in parentheses: the culture's
    /// "($n)" pattern becomes "-$n", "(n $)" becomes "-n $", and so on. Other cultures keep their
    /// patterns.
    /// </summary>
    public System.Globalization.CultureInfo AdjustDefaultValues(System.Globalization.CultureInfo cultureInfo)
    {
        var adjusted = (System.Globalization.CultureInfo)cultureInfo.Clone();

        adjusted.NumberFormat.CurrencyNegativePattern = adjusted.NumberFormat.CurrencyNegativePattern switch
        {
            0 => 1,   // ($n) -> -$n
            4 => 5,   // (n$) -> -n$
            14 => 9,  // ($ n) -> -$ n
            15 => 8,  // (n $) -> -n $
            var pattern => pattern
        };

        return adjusted;
    }
}
