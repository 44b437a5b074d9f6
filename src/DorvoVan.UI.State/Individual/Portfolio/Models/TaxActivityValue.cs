/*
 * Immutable per-year gains and income figures with a RequiresPurchase flag.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record TaxActivityValue
{
    public int Year { get; init; }

    public double Gains { get; init; }

    public double Income { get; init; }

    public bool RequiresPurchase { get; init; }
}
