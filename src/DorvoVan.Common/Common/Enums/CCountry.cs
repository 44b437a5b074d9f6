namespace DorvoVan.Common.Enums;

/// <summary>
/// Countries whose tax year or report header differs from the calendar-year default. The numbers
/// are the server's country ids, as the settings CountryAdapter reads them when it picks a flag;
/// Israel is not among those, so its number is this code's own choice.
/// </summary>
public enum CCountry
{
    Australia = 2,
    Canada = 3,
    Germany = 10,
    Israel = 52,
    Norway = 35,
    Sweden = 27,
    United_Kingdom = 12,
}
