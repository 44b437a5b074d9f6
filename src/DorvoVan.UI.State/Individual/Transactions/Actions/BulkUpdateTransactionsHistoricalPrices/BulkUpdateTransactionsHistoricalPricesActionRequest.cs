/*
 * Request record that carries a set of transaction price items and a TaskCompletionSource<bool>
 * through which a handler reports the outcome.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionsHistoricalPrices;

public record BulkUpdateTransactionsHistoricalPricesActionRequest(ISet<TransactionPriceItem> TransactionHistoricalPrices) : IActionResult<bool>
{
    /// <summary>
    /// This has no initializer, so it stays null unless the creator sets it with an init
    /// assignment.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; }
}
