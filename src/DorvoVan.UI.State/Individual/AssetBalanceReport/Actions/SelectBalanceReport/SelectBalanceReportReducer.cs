/*
 * Stores the selected asset and account and empties the cached report entries, so rows from the
 * previous selection are gone before the effect dispatches the reload.
 */
using System.Collections.Immutable;
using Fluxor;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;

public class SelectBalanceReportReducer : Reducer<AssetBalanceReportState, SelectBalanceReportAction>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, SelectBalanceReportAction reportAction)
        => state with
        {
            SelectedAssetId = reportAction.AssetId,
            SelectedAccountId = reportAction.AccountId,

            BalanceReportEntriesByTransactionId = ImmutableDictionary<long, Models.AssetBalanceReportEntry>.Empty
        };
}
