/*
 * Carries a missing asset amount together with the loading status of computing it.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record AssetAmountMissing
{
    public double Amount { get; init; }
    public LoadingValue LoadingValue { get; init; }
}
