/*
 * Adds a Loading placeholder for a record's address and chain before the effect fetches the label.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;

public class LoadRecordLabelRequestReducer : Reducer<TransactionDetailsState, LoadRecordLabelRequestAction>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state, LoadRecordLabelRequestAction action)
    {
        var key = (action.Record.Address?.ToLower() ?? "", action.Blockchain);
        // An existing entry, whether still Loading or already Loaded, is left alone, so a repeated
        // request never resets a label already stored.
        if (state.AddressLabelByAddress.ContainsKey(key)) return state;

        var updatedLabels = state.AddressLabelByAddress.SetItem(key, new Models.AddressLabelResource
        {
            LoadingValue = LoadingValue.Loading
        });

        return state with
        {
            AddressLabelByAddress = updatedLabels
        };
    }
}
