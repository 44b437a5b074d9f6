/*
 * A split request for one transaction id, whose Result completes with a success flag and a
 * message.
 */
using DorvoVan.UI.State.Abstractions;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SplitTransaction;

public record SplitTransactionActionRequest(long TransactionId)
    : IActionResult<(bool, string)>
{
    public TaskCompletionSource<(bool, string)> Result { get; init; } = new();
}
