/*
 * Aggregates the detail sections for a transaction with a loading state through ILoadable. The
 * stashed map from long keys to Guid values is settable and mutable, unlike the init-only
 * sections.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System;
using System.Collections.Generic;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionDetails : ILoadable
{
    public TransactionCapitalGainsModel CapitalGainsModel { get; init; }
    public WalletBalanceDetails WalletBalanceDetails { get; init; }
    public HistoricalValueDetails HistoricalValueDetails { get; init; }
    public RecordBalanceDetails RecordBalanceDetails { get; init; }

    public Dictionary<long, Guid> StashedTransactionPlatformAccountMap { get; set; }

    public LoadingValue LoadingValue { get; init; }
}
