/*
 * After a failed label lookup, marks the existing entry as Loaded without changing its
 * AddressLabel, so the entry stops showing as loading.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;

public class LoadRecordLabelRequestFailedReducer : Reducer<TransactionDetailsState, LoadRecordLabelRequestFailedAction>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state, LoadRecordLabelRequestFailedAction action)
    {
        // A null address maps to the empty string, matching the key built by
        // LoadRecordLabelRequestReducer.
        var key = (action.Record.Address?.ToLower() ?? "", action.Blockchain);

        // With no entry under the key there is nothing to finish, so the state is returned
        // unchanged.
        if (!state.AddressLabelByAddress.ContainsKey(key)) return state;

        var label = state.AddressLabelByAddress[key] with
        {
            LoadingValue = LoadingValue.Loaded
        };

        var updatedLabels = state.AddressLabelByAddress.SetItem(key, label);

        return state with
        {
            AddressLabelByAddress = updatedLabels
        };
    }
}
