using System.Collections.Immutable;

namespace DorvoVan.UI.State.Infrastructure.Pagination.Models;

/// <summary>
/// T is not used by the base; it keeps the filter classes generic over the value type while sharing
/// FieldName.
/// </summary>
public class FilterItemBase<T>
{
    /// <summary>
    /// Gets the FieldName.
    /// </summary>
    public string FieldName { get; init; } = null!;
}

/// <summary>
/// Represents a list of Generic Values and the corresponding Field name.
/// </summary>
public class FilterItemMultiValue<T> : FilterItemBase<T>, IEquatable<FilterItemMultiValue<T>>
{
    public FilterItemMultiValue()
    {
    }

    public FilterItemMultiValue(IEnumerable<T> values, string fieldName)
    {
        // Converting to a set drops duplicate values, and a null sequence gives null Values
        // instead of an empty set.
        Values = values?.ToImmutableHashSet();
        FieldName = fieldName;
    }

    /// <summary>
    /// Gets the Value.
    /// </summary>
    public IImmutableSet<T>? Values { get; init; }

    /// <inheritdoc />
    public bool Equals(FilterItemMultiValue<T>? other)
    {
        // Order-insensitive comparison: equal when field names match and both sets are null, or
        // both hold the same members.
        return other is not null
            && FieldName == other.FieldName
            && ((Values is null && other.Values is null)
            || (Values is not null
                && other.Values is not null
                && Values.Count == other.Values.Count
                && Values.All(v => other.Values.Contains(v))));
    }
}

/// <summary>
/// Represents a single Generic Value and the corresponding Field name.
/// </summary>
public class FilterItemSingleValue<T> : FilterItemBase<T>, IEquatable<FilterItemSingleValue<T>>
{
    public FilterItemSingleValue()
    {
    }

    public FilterItemSingleValue(T value, string fieldName)
    {
        Value = value;
        FieldName = fieldName;
    }

    /// <summary>
    /// Gets the Value.
    /// </summary>
    public T? Value { get; init; }

    /// <inheritdoc />
    public bool Equals(FilterItemSingleValue<T>? other)
    {
        // Equality follows T.Equals; two null values compare equal, but a null and a non-null
        // value never do.
        return other is not null
            && FieldName == other.FieldName
            && ((Value is null && other.Value is null)
            || (Value is not null && other.Value is not null && Value.Equals(other.Value)));
    }
}
