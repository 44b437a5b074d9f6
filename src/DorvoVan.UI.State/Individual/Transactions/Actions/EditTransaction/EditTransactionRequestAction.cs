/*
 * Carries a request to edit one transaction: its id, the edited API TransactionModel, and a
 * completion source that the handler completes with an ActionResult for any caller awaiting the
 * outcome.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Models;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.EditTransaction;

public record EditTransactionRequestAction : IActionResult<ActionResult>
{
    public long TransactionId { get; init; }

    public required DorvoVan.UI.API.Clients.TransactionsService.TransactionModel Transaction { get; init; }

    public TaskCompletionSource<ActionResult> Result { get; init; } = new();
}
