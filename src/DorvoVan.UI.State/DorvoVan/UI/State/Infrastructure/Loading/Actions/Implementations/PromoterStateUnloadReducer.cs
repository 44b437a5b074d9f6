/*
 * Supplies PromoterState's unload reducer, which takes all its behavior from the base.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class PromoterStateUnloadReducer : UnloadStateReducer<PromoterState>
{
}
