/*
 * Flattens every warning category from a loaded warnings action into one list, stores it under the
 * action's asset id, and marks missing basis warnings loaded. The order is duplicate address,
 * duplicate data, unmapped, then import limitation warnings, followed by the optional inflow and
 * review warnings, with empty platform account warnings last.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;

public class LoadMissingBasisWarningsReducer : Reducer<TransactionWarningsState, LoadMissingBasisWarningsAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingBasisWarningsAction action)
    {
        var warnings = new List<Abstractions.IWarning>();
        warnings.AddRange(action.DuplicateBlockchainAddressWarnings);
        warnings.AddRange(action.DuplicateDataWarnings);
        warnings.AddRange(action.UnmappedTransactionsWarnings);
        warnings.AddRange(action.ImportLimitationWarnings);
        if (action.InflowMissingBasisWarning != null)
        {
            warnings.Add(action.InflowMissingBasisWarning);
        }

        if (action.ReviewDepositsWarning != null)
        {
            warnings.Add(action.ReviewDepositsWarning);
        }

        // More than five empty account warnings collapse into one. For example, seven give a copy
        // of the first with DisplayName "Data Not Imported" and count 7, while five or fewer are
        // added one by one.
        if (action.EmptyPlatformAccountWarnings.Count > 5)
        {
            var emptyPlatformAccountWarning = action.EmptyPlatformAccountWarnings.First() with
            {
                DisplayName = "Data Not Imported",
                ConsolidatedWarningCount = action.EmptyPlatformAccountWarnings.Count,
            };
            warnings.Add(emptyPlatformAccountWarning);
        }
        else
        {
            warnings.AddRange(action.EmptyPlatformAccountWarnings);
        }

        return state with
        {
            MissingBasisWarnings = state.MissingBasisWarnings with
            {
                LoadingValue = Infrastructure.Loading.Models.LoadingValue.Loaded,
                WarningsByAssetId = state.MissingBasisWarnings.WarningsByAssetId.SetItem(action.AssetId,
                    warnings.ToImmutableList()),
            },
        };
    }
}
