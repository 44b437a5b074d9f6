/*
 * Stores a successfully fetched capital gains breakdown in the transaction details state, keyed by
 * transaction id and marked Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;

public class LoadCapitalGainsBreakdownReducer : Reducer<TransactionDetailsState, LoadCapitalGainsBreakdownAction>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state,
        LoadCapitalGainsBreakdownAction action)
    {
        // SetItem adds or replaces the entry, so this result overwrites the Loading placeholder
        // set by the request reducer. The record is copied with `with`, which keeps every other
        // part of the state. All six value maps come straight from the action.
        return state with
        {
            TransactionCapitalGainsBreakdown = state.TransactionCapitalGainsBreakdown.SetItem(
                action.TransactionId,
                new CapitalGainsBreakdown
                {
                    LoadingValue = LoadingValue.Loaded,
                    BasisValues = action.BasisValues,
                    MarketValues = action.MarketValues,
                    ProceedValues = action.ProceedValues,
                    AppliedFeeValues = action.AppliedFeeValues,
                    ReceivedBasisValues = action.ReceivedBasisValues,
                    WashDisallowanceValues = action.WashDisallowanceValues
                })
        };
    }
}
