/*
 * Describes one delete request: explicit ids, filters with exclusions, or delete-all, plus a
 * completion source the effect resolves.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
public record DeleteTransactionsRequestAction : ILoadTransactionFiltersActionRequest
{
    public DeleteTransactionsRequestAction(
        List<long>? transactionIds,
        bool deleteAll,
        TransactionFilters? transactionFilters = null,
        SortDirection sortDirection = SortDirection.Descending,
        List<long>? excludedTransactionIds = null)
    {
        // Rejects a request with nothing to target. For example, deleteAll false, an empty id list
        // and null filters throw, while an empty list with filters is accepted and deleted by
        // filter.
        if (!deleteAll && (transactionIds is null || transactionIds.Count == 0) && transactionFilters is null)
        {
            throw new Exception("Invalid action: Either transactionIds or transactionFilters must be provided if deleteAll is false.");
        }

        TransactionIds         = transactionIds;
        ExcludedTransactionIds = excludedTransactionIds;
        DeleteAll              = deleteAll;
        TransactionFilters     = transactionFilters;
        SortDirection          = sortDirection;
    }

    public List<long>? TransactionIds { get; }

    public List<long>? ExcludedTransactionIds { get; init; }

    public TransactionFilters? TransactionFilters { get; init; }

    public SortDirection SortDirection { get; init; }
    
    /// <summary>
    /// Each action instance gets its own source; the effect sets true on success and false on
    /// failure, and TrySetResult ignores any later attempt.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; } = new();

    public bool DeleteAll { get; init; }
}
