namespace DorvoVan.Common;

/// <summary>
/// Country of a user's tax settings. The numbers are the ISO 3166-1 numeric codes, the same as
/// <see cref="Enums.CCountry"/>; this is this code's own choice, as the server's ids are not known
/// here.
/// </summary>
public enum Country
{
    USA = 840,
}
