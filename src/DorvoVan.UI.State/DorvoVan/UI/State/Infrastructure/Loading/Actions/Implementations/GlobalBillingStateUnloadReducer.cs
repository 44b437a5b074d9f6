/*
 * Concrete unload reducer for GlobalBillingState; the base class supplies Reduce, which calls
 * Unload.
 */
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class GlobalBillingStateUnloadReducer : UnloadStateReducer<GlobalBillingState>
{
}
