using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Global.Platforms.Helpers;

/// <summary>
/// Extension helpers over import method types used by the platform views.
/// </summary>
public static class PlatformHelpers
{
    #region Public methods

    /// <summary>
    ///     Determines if the given import method type is an automatic import method.
    /// </summary>
    /// <param name="importMethod">The import method type to evaluate.</param>
    /// <returns>True if the import method is considered automatic; otherwise, false.</returns>
    public static bool IsAutomaticImportMethod(this ImportMethodType importMethod) =>
        importMethod is
            ImportMethodType.API or
            ImportMethodType.OAuth or
            ImportMethodType.Blockchain or
            ImportMethodType.Partner;

    #endregion
}
