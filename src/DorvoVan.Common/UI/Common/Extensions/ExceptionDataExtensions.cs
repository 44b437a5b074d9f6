using System.Collections;

namespace DorvoVan.UI.Common.Extensions;

/// <summary>
/// TryAdd for the non-generic dictionaries such as Exception.Data, where the client attaches
/// context to errors before they are reported.
/// </summary>
public static class ExceptionDataExtensions
{
    /// <summary>
    /// Adds the entry unless the key is already present; returns whether it was added.
    /// </summary>
    public static bool TryAdd(this IDictionary dictionary, object key, object? value)
    {
        if (dictionary.Contains(key))
            return false;

        dictionary.Add(key, value);
        return true;
    }
}
