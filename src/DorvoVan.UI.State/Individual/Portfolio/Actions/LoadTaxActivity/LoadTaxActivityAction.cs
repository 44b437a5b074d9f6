using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadTaxActivity;

/// <summary>
/// Loads the list of tax activity data into the store
/// </summary>
public record LoadTaxActivityAction
{
    /// <summary>
    /// The list of tax activity values
    /// </summary>
    public IImmutableList<TaxActivityValue> TaxActivityValues { get; init; } = ImmutableList<TaxActivityValue>.Empty;
}
