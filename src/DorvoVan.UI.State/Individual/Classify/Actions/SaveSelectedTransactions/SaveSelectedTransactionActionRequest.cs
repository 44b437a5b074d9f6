/*
 * Request to bulk-save a classification under the current filters and sort.
 * SaveSelectedTransactionEffect completes Result with true after the service call and false on an
 * API error. TransactionFilters and Classification default to null and must be set before
 * dispatch.
 */
using DorvoVan.TransactionModel;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;

public record SaveSelectedTransactionActionRequest : ILoadTransactionFiltersActionRequest
{
    public TransactionFilters TransactionFilters { get; init; } = null!;
    public SortDirection SortDirection { get; init; } = SortDirection.Descending;
    public Classification Classification { get; init; } = null!;
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
