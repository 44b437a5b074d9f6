/*
 * A selectable time zone ordered by Value with culture-sensitive string comparison; null compares
 * as smaller than any instance.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

public record TimeZone : IComparable<TimeZone>, IDisplayable
{
    public string? Name { get; init; }
    public string? Value { get; init; }

    public int CompareTo(TimeZone? other)
    {
        if (other is null) return 1;

        return Value.CompareTo(other.Value);
    }
}
