namespace DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

public enum ImportMethodType
{
    /// <summary>
    /// Unknown comes first so that it is the default value of an unset field.
    /// </summary>
    Unknown,
    File,
    API,
    OAuth,
    Blockchain,
    Partner, // Like Coinstats, where we don't directly connect with the platform and can't control its behavior.
    Manual // Manually added transactions
}
