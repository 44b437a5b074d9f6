namespace DorvoVan.UI.Common.Logging;

/// <summary>
/// Shared logging helpers, imported with "using static".
/// </summary>
public static class Logger
{
}
