using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

/// <inheritdoc />
public class LoadAssetsReducer : Reducer<AssetsState, LoadAssetsAction>
{
    /// <inheritdoc />
    public override AssetsState Reduce(AssetsState state, LoadAssetsAction action)
    {
        // One pending load finishes; loading is Loaded only when no other requests are still
        // pending.
        var count = state.LoadingCount - 1;
        
        return state with
        {
            Assets = state.Assets.SetItems(action.Assets),
            LoadingValue = count == 0 ? LoadingValue.Loaded : LoadingValue.Loading,
            LoadingCount = count < 0 ? 0 : count
        };
    }
}
