/*
 * Asks for a list of transactions, extending the shared base request; the sender awaits Result to
 * receive the loaded list.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactions;

public record LoadTransactionsActionRequest : LoadTransactionsActionRequestBase
{
    public TaskCompletionSource<List<Transaction>> Result { get; init; } = new();
}
