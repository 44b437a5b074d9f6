using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Common.Extensions;

public static class NavigationManagerExtensions
{
    /// <summary>
    /// The unescaped value of the first query parameter named <paramref name="key"/> (names
    /// compare case-insensitively) in the current URI, or null when there is none.
    /// </summary>
    public static string? ExtractQueryParam(this NavigationManager navigationManager, string key)
    {
        var query = new Uri(navigationManager.Uri).Query;

        foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = pair.Split('=', 2);
            if (string.Equals(Uri.UnescapeDataString(parts[0]), key, StringComparison.OrdinalIgnoreCase))
            {
                return parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }
        }

        return null;
    }
}
