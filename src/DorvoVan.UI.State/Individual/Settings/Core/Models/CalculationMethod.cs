/*
 * Describes a selectable calculation method ordered by its numeric Value, so sorted sets such as
 * DefaultSetting.AllowedValues list methods by that number.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

public record CalculationMethod : IDisplayable, IComparable<CalculationMethod>
{
    public string Name { get; init; }
    public int Value { get; init; }
    public string Description { get; init; }
    public string DisplayValue { get; init; }
    public int CompareTo(CalculationMethod? other)
    {
        // A null other compares as smaller, so this instance sorts after it; Value 2 against 5
        // compares as less.
        return other is null ? 1 : Value.CompareTo(other.Value);
    }

    public CalculationMethod()
    {
        Description = string.Empty;
        DisplayValue = string.Empty;
    }
}
