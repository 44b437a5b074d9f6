/*
 * Merges fetched balance entries into state and marks them loaded; SetItems overwrites matching
 * transaction ids and keeps the rest, so existing {1, 2} plus new {2, 3} gives 1, the new 2, and
 * 3.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalances;

public class LoadBalancesReducer
    : Reducer<AssetBalanceReportState, LoadBalancesAction>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadBalancesAction action)
    {
        return state with
        {
            BalanceEntriesLoadingValue = LoadingValue.Loaded,
            BalanceReportEntriesByTransactionId = state.BalanceReportEntriesByTransactionId.SetItems(action.Entries)
        };
    }
}
