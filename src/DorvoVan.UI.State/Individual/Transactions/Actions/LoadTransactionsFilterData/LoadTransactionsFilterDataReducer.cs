/*
 * Stores the option sets from a completed filter data load, replacing years, classifications and
 * asset ids wholesale rather than merging them, and marks the state Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;

public class LoadTransactionsFilterDataReducer : Reducer<TransactionsFilterDataState, LoadTransactionsFilterDataAction>
{
    public override TransactionsFilterDataState Reduce(TransactionsFilterDataState state, LoadTransactionsFilterDataAction action)
    => state with
    {
        TaxYears = action.TaxYears,
        Classifications = action.Classifications,
        AssetIds = action.AssetIds,
        LoadingValue = LoadingValue.Loaded
    };
}
