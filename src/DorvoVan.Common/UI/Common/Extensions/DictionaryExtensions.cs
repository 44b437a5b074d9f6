namespace DorvoVan.UI.Common.Extensions;

public static class DictionaryExtensions
{
    /// <summary>
    /// Adds the entry only when the condition holds and the key is not there yet.
    /// </summary>
    public static bool TryAddIf<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, bool condition, TKey key, TValue value)
        => condition && dictionary.TryAdd(key, value);

    /// <summary>
    /// The value stored under the key, else the given default.
    /// </summary>
    public static TValue GetValueOrCustomDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        => dictionary.TryGetValue(key, out var value) ? value : defaultValue;

    /// <summary>
    /// Sets every entry; a key that is already there takes the new value.
    /// </summary>
    public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> entries)
    {
        foreach (var (key, value) in entries)
        {
            dictionary[key] = value;
        }
    }
}
