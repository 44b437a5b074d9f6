namespace DorvoVan.UI.Common.Extensions;

/// <summary>
/// Conditional adds for building collections in one chained expression. The set versions copy
/// the set, so a shared or read-only set passed in is never changed.
/// </summary>
public static class ListExtensions
{
    public static List<T> AppendIf<T>(this List<T> list, bool condition, T item)
    {
        if (condition) list.Add(item);
        return list;
    }

    public static ISet<T> AppendIf<T>(this ISet<T> set, bool condition, T item)
        => condition ? new HashSet<T>(set) { item } : set;

    public static ISet<T> ConcatIf<T>(this ISet<T> set, bool condition, IEnumerable<T> items)
    {
        if (!condition) return set;

        var result = new HashSet<T>(set);
        result.UnionWith(items);
        return result;
    }
}
