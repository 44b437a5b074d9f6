/*
 * Marks the requested asset as selected and sets its missing-basis overview to Loading as soon as
 * the request is dispatched, before the effect fetches anything.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;

using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

public class SelectAssetWithMissingBasisRequestReducer
    : Reducer<TransactionWarningsState, SelectAssetWithMissingBasisActionRequest>
{
    public override TransactionWarningsState Reduce(
        TransactionWarningsState state,
        SelectAssetWithMissingBasisActionRequest action
    )
    {
        var assetId = action.AssetId;

        // An asset with no stored overview starts from a default one, while a stored overview
        // keeps its values and only changes its loading flag.
        var overview = state.MissingBasisOverviewForAsset.ContainsKey(assetId)
            ? state.MissingBasisOverviewForAsset[assetId]
            : new MissingBasisOverview();

        return state with
        {
            SelectedAssetId = action.AssetId,
            MissingBasisOverviewForAsset = state.MissingBasisOverviewForAsset.SetItem(
                assetId,
                overview with { LoadingValue = LoadingValue.Loading }
            ),
        };
    }
}
