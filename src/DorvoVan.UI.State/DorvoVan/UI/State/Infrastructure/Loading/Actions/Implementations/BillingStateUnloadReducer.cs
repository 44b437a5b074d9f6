/*
 * Closes the unload reducer over BillingState; all its behavior comes from UnloadStateReducer.
 */
using DorvoVan.UI.State.Features.Individual.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class BillingStateUnloadReducer : UnloadStateReducer<BillingState>
{
}
