/*
 * Bundles one transaction, which must always be set, with optional capital-gains, wallet-balance
 * and historical-value details and an optional map from long keys to Guids, all immutable after
 * construction.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;

/// <summary>
/// Sets the views transaction details to the provided transaction's details.
/// </summary>
public record LoadTransactionDetailsAction
{
    public required Transaction Transaction { get; init; }

    public TransactionCapitalGainsModel? CapitalGainsModel { get; init; }
    
    public WalletBalanceDetails? WalletBalanceDetails { get; init; }
    
    public HistoricalValueDetails? HistoricalValueDetails { get; init; }

    public Dictionary<long, Guid>? StashedTransactionPlatformAccountMap { get; init; }
}
