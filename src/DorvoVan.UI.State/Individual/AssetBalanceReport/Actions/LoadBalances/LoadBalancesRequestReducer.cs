/*
 * Marks balance entries as loading when LoadBalancesRequest is dispatched; existing entries stay
 * in state until LoadBalancesReducer merges new ones over them.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalances;

public class LoadBalancesRequestReducer
    : Reducer<AssetBalanceReportState, LoadBalancesRequest>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadBalancesRequest action)
    {
        return state with
        {
            BalanceEntriesLoadingValue = LoadingValue.Loading
        };
    }
}
