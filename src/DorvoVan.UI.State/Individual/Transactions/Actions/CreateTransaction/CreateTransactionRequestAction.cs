/*
 * Request for the create effect: the target account, the required transaction model, and a
 * TaskCompletionSource created per action that the effect completes with the outcome.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.CreateTransaction;

using TransactionModel = DorvoVan.UI.API.Clients.TransactionsService.TransactionModel;

public record CreateTransactionRequestAction : IActionResult<ActionResult>
{
    public Guid AccountId { get; init; } = Guid.Empty;

    public required TransactionModel Transaction { get; init; }

    public TaskCompletionSource<ActionResult> Result { get; init; } = new();
}
