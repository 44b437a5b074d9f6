/*
 * Holds immutable, init-only option data for select inputs: the value, the payload, display text,
 * an image and flags.
 */
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;

public record SelectOptionValue<TValue, TData>
{
    public TValue Value { get; init; }

    public TData Data { get; init; }

    public string DisplayValue { get; init; }

    public string DisplaySubValue { get; init; }

    /// <summary>
    /// Nulls count as zero, so "Paris" and "France" give 5 + 6 = 11.
    /// </summary>
    public int DisplayLength => (DisplayValue?.Length ?? 0) + (DisplaySubValue?.Length ?? 0);

    public string ImageUrl { get; init; }

    public bool Selected { get; init; }

    public bool ShowVerified { get; init; }

    public SelectOptionType Type { get; init; }
}
