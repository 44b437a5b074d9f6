/*
 * Default settings values: country 1, currency 0 and time zone UTC.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Constants;

public static class Defaults
{
    public const int CountryValue = 1;
    public const int CurrencyValue = 0;
    public const string TimeZoneValue = "UTC";
}
