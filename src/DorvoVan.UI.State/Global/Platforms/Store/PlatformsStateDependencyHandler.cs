/*
 * Supplies the platforms state's load action as a new load platforms request, reports its
 * dependencies as always met, and subscribes to nothing.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Actions.LoadPlatforms;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Platforms.Store;

public class PlatformsStateDependencyHandler : IStateDependencyHandler<PlatformsState>
{
    public object CreateLoadStateAction()
        => new LoadPlatformsActionRequest();
    
    public bool CheckDependencies()
        => true;

    /// <summary>
    /// The returned group is empty, so the callback is never stored or invoked here.
    /// </summary>
    public IDisposable Subscribe(Action callback)
        => new DisposableGroup(new List<IDisposable>(0));
}
