using DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Store;

public class PromoterStateDependencyHandler : IStateDependencyHandler<PromoterState>
{
    public object CreateLoadStateAction() => new LoadPromoterActionRequest();

    // The Promoter state does not have any dependencies, so we can safely return true here.
    public bool CheckDependencies() => true;

    /// <summary>
    /// There are no dependencies, so nothing is subscribed and the callback is never called.
    /// </summary>
    public IDisposable Subscribe(Action callback) => new DisposableGroup([]);
}
