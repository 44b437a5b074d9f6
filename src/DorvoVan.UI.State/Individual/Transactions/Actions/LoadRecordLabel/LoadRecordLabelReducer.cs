/*
 * Stores a loaded label in AddressLabelByAddress and marks it Loaded, replacing any entry already
 * under that key.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;

public class LoadRecordLabelReducer : Reducer<TransactionDetailsState, LoadRecordLabelAction>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state, LoadRecordLabelAction action)
    {
        // The address is lowercased so that differently cased forms of the same address share one
        // entry, the same normalisation the request reducers apply.
        var key = (action.AddressLabel.Address.ToLower(), action.AddressLabel.BlockchainId.Value);
        var addressLabelResource = new AddressLabelResource
        {
            AddressLabel = action.AddressLabel,
            LoadingValue = LoadingValue.Loaded
        };

        // SetItem returns a new immutable dictionary, adding the key or replacing its value, and
        // the state record is copied with it.
        var updatedLabels = state.AddressLabelByAddress.SetItem(key, addressLabelResource);

        return state with
        {
            AddressLabelByAddress = updatedLabels
        };
    }
}
