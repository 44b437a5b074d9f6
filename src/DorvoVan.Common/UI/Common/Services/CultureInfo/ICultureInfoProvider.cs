namespace DorvoVan.UI.Common.Services.CultureInfo;

/// <summary>
/// Cultures used to format dates and amounts.
/// </summary>
public interface ICultureInfoProvider
{
    /// <summary>
    /// The en-US culture, for texts that are always written the US way.
    /// </summary>
    System.Globalization.CultureInfo UsCultureInfo();

    /// <summary>
    /// A copy of the user's culture with the app's own defaults applied.
    /// </summary>
    System.Globalization.CultureInfo AdjustDefaultValues(System.Globalization.CultureInfo cultureInfo);
}
