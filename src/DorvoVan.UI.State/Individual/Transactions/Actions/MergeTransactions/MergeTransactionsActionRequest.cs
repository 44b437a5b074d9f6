/*
 * Describes a merge of the given transaction ids under one classification, which
 * MergeTransactionsEffect sends to the transactions service.
 */
using System.Collections.Immutable;
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;

public record MergeTransactionsActionRequest
{
    public IImmutableSet<long> TransactionIds { get; init; } = ImmutableHashSet<long>.Empty;
    public Classification Classification { get; init; } = null!;
    
    /// <summary>
    /// Each request gets its own source, which the effect completes with the outcome for whoever
    /// awaits it.
    /// </summary>
    public TaskCompletionSource<ActionResult> Result { get; init; } =
        new();
}
