/*
 * Tracks the per-transaction taxable flag in TransactionDetailsState.Taxable, keyed by transaction
 * id. The request reducer marks the entry Loading, and the result reducer replaces it with the
 * fetched flag marked Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;

public class LoadTaxableRequestReducer : Reducer<TransactionDetailsState, LoadTaxableRequestAction>
{
    public override TransactionDetailsState Reduce(
        TransactionDetailsState state,
        LoadTaxableRequestAction action)
    {
        state.Taxable.TryGetValue(action.Transaction.Id, out var currentTaxable);

        return state with
        {
            Taxable = state.Taxable.SetItem(
                action.Transaction.Id,
                new TransactionTaxable(currentTaxable?.Taxable ?? false)
                {
                    LoadingValue = LoadingValue.Loading,
                })
        };
    }
}

public class LoadTaxableReducer : Reducer<TransactionDetailsState, LoadTaxableAction>
{
    public override TransactionDetailsState Reduce(
        TransactionDetailsState state,
        LoadTaxableAction action)
    {
        // Overwrites any existing entry, even one that was never marked Loading.
        return state with
        {
            Taxable = state.Taxable.SetItem(
                action.TransactionId,
                new TransactionTaxable(action.Taxable)
                {
                    LoadingValue = LoadingValue.Loaded,
                })
        };
    }
}
