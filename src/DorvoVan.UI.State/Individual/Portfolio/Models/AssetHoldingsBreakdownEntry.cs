/*
 * Records one platform account's calculated balance and allocation share for a single asset.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record AssetHoldingsBreakdownEntry
{
    public Guid PlatformAccountId { get; init; }

    public double CalculatedBalance { get; init; }

    public double Allocation { get; init; }
}
