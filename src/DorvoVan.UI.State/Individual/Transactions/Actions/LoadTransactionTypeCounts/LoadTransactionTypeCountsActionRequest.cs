using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;

public record LoadTransactionTypeCountsActionRequest : ILoadTransactionFiltersActionRequest
{
    /// <summary>
    /// This must be set by the sender. It is declared non-null, yet it has no real default.
    /// </summary>
    public TransactionFilters TransactionFilters { get; init; } = null!;

    /// <summary>
    /// The sort direction for the transactions.
    /// By default, the sort direction is descending.
    /// </summary>
    public SortDirection SortDirection { get; init; } = SortDirection.Descending;
}
