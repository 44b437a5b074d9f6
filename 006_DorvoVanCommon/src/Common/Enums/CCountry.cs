namespace DorvoVan.Common.Enums;

/// <summary>
/// Countries whose tax year or report header differs from the calendar-year default. The numbers
/// are the ISO 3166-1 numeric codes, the same as <see cref="Country"/>; this is this code's own
/// choice, as the server's ids are not known here.
/// </summary>
public enum CCountry
{
    Australia = 36,
    Canada = 124,
    Germany = 276,
    Israel = 376,
    Norway = 578,
    Sweden = 752,
    United_Kingdom = 826,
}
