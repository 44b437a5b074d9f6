/*
 * Copies a successful warnings result into TransactionWarningsState and marks loading as finished.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;

public class LoadTransactionWarningsSucceededReducer
    : Reducer<TransactionWarningsState, LoadTransactionWarningsSucceededAction>
{
    /// <summary>
    /// Every field is replaced, not merged. Only AssetIdsWithMissingBasis is transformed: it keeps
    /// the ids absent from Asset.Fiat.AssetIds, so a set holding one fiat id and one other id
    /// stores just the other.
    /// </summary>
    public override TransactionWarningsState Reduce(
        TransactionWarningsState state,
        LoadTransactionWarningsSucceededAction action) =>
        state with {
            LoadingValue = LoadingValue.Loaded,
            MinNegativeBalanceIds = action.MinNegativeBalanceIds,
            MissingHistoricalPriceIds = action.MissingHistoricalPriceIds,
            DistinctIds = action.DistinctIds,
            AssetIdsWithMissingBasis =
                // Fiat assets are always going to be missing a cost basis. This was annoying users
                // so we filter them out here.
                action.AssetIdsWithMissingBasis
                    .Where(assetId => !Asset.Fiat.AssetIds.Contains(assetId)).ToImmutableHashSet()
        };
}
