namespace DorvoVan.Common;

/// <summary>
/// Country of a user's tax settings. The numbers are the server's country ids, as the settings
/// CountryAdapter reads them when it picks a flag (1 = United States).
/// </summary>
public enum Country
{
    USA = 1,
}
