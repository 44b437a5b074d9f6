using System.Linq;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.StoreTransactions;

/// <summary>
/// Represents an action to store a collection of transactions in the state.
/// </summary>
public record StoreTransactionsAction
{
    /// <summary>
    /// Gets or sets the collection of transactions to be stored.
    /// </summary>
    public IImmutableList<Transaction> Transactions { get; init; } = ImmutableArray<Transaction>.Empty;
}

/// <summary>
/// A reducer that handles storing transactions in the transaction details state.
/// </summary>
public class StoreTransactionsReducer : Reducer<TransactionDetailsState, StoreTransactionsAction>
{
    /// <summary>
    /// Reduces the state by storing the provided transactions.
    /// </summary>
    /// <param name="state">The current state.</param>
    /// <param name="action">The action containing transactions to be stored.</param>
    /// <returns>The updated state with transactions stored.</returns>
    public override TransactionDetailsState Reduce(TransactionDetailsState state,
        StoreTransactionsAction action)
    {
        // SetItems adds new ids and replaces existing ones while keeping transactions not in the
        // action. ToDictionary throws on duplicate ids in one action, so each id may appear once.
        var transactionsById = state.TransactionsById.SetItems(
            action.Transactions.ToDictionary(o => o.Id, o => o)
        );

        // An empty action leaves the map unchanged but still returns a new state record.
        return state with
        {
            TransactionsById = transactionsById
        };
    }
}
