/*
 * Request action read by the bulk ignore effect, which completes Result with the outcome.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Models;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;

public record BulkUpdateTransactionIgnoredActionRequest : ILoadTransactionFiltersActionRequest
{
    public TransactionFilters TransactionFilters { get; init; } = default!;

    public SortDirection SortDirection { get; init; } = SortDirection.Descending;

    public bool Ignored { get; init; } = true;

    /// <summary>
    /// When true, the ignore success message adds a hint about using the filters.
    /// </summary>
    public bool IgnoredFilterStatus { get; init; } = true;

    /// <summary>
    /// Each request gets its own source, so a caller can await Result.Task for the ActionResult.
    /// </summary>
    public TaskCompletionSource<ActionResult> Result { get; init; } =
        new TaskCompletionSource<ActionResult>();
}
