namespace DorvoVan.UI.Common.Utilities;

/// <summary>
/// Holds no code: it keeps this namespace in the assembly, so the files that import it compile.
/// </summary>
internal static class NamespaceMarker
{
}
