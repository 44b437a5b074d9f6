using System;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Enums;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

public record LineItem : IDisplayable, IComparable<LineItem>
{
    public Guid? Id { get; init; }
    public string Name { get; init; } = string.Empty;
    public string? PendingTierDescription { get; init; }
    public string? PendingTierTooltip { get; init; }
    public int AmountInCents { get; init; }
    public LineItemType? LineItemType { get; init; }
    public int? CurrentTierLimit { get; init; }

    /// <summary>
    /// Orders line items by Name, then type and amount; Name is never null by default; any item sorts after null, so a
    /// sorted list puts nulls first.
    /// </summary>
    public int CompareTo(LineItem? other)
    {
        if (other is null)
        {
            return 1;
        }

        // Uses culture-sensitive string comparison, so order can vary with the current culture.
        var result = Name.CompareTo(other.Name);
        if (result != 0)
        {
            return result;
        }

        result = Nullable.Compare(LineItemType, other.LineItemType);
        if (result != 0)
        {
            return result;
        }

        return AmountInCents.CompareTo(other.AmountInCents);
    }
}
