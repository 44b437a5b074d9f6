/*
 * Reduces the platform load cycle: a request marks PlatformsState as Loading, and the finished
 * action stores the platforms and import methods and marks the state Loaded.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Platforms.Actions.LoadPlatforms;

/// <summary>
/// Marks the platforms as loading
/// </summary>
public class LoadPlatformsRequestReducer : Reducer<PlatformsState, LoadPlatformsActionRequest>
{
    /// <inheritdoc />
    public override PlatformsState Reduce(PlatformsState state, LoadPlatformsActionRequest action)
    {
        // Existing platforms stay in place while loading, so earlier data remains until the new
        // result arrives.
        return state with
        {
            LoadingValue = LoadingValue.Loading
        };
    }
}

/// <summary>
/// Stores the loaded platforms and import methods
/// </summary>
public class LoadPlatformsReducer : Reducer<PlatformsState, LoadPlatformsAction>
{
    /// <inheritdoc />
    public override PlatformsState Reduce(PlatformsState state, LoadPlatformsAction action)
    {
        // Both collections are replaced as a whole from the action rather than merged with the
        // existing ones.
        return state with
        {
            Platforms = action.Platforms,
            ImportMethods = action.ImportMethods,
            LoadingValue = LoadingValue.Loaded
        };
    }
}
