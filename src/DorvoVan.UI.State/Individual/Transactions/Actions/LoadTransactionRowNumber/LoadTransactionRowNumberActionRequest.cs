/*
 * Asks for the row number of one transaction under optional filters and a sort order; the sender
 * awaits the bool in Result for the outcome.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;

public record LoadTransactionRowNumberActionRequest : ILoadTransactionFiltersActionRequest, IActionResult<bool>
{
    public long TransactionId { get; init; }

    public TransactionFilters? TransactionFilters { get; init; }

    /// <summary>
    /// Descending applies whenever the sender sets no direction.
    /// </summary>
    public SortDirection SortDirection { get; init; } = SortDirection.Descending;

    public TaskCompletionSource<bool> Result { get; init; } = new TaskCompletionSource<bool>();
}
