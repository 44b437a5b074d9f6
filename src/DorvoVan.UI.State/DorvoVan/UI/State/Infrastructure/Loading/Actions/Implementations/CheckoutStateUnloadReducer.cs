/*
 * Reduces an UnloadStateAction<CheckoutState> by returning what CheckoutState.Unload produces.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class CheckoutStateUnloadReducer : UnloadStateReducer<CheckoutState>
{
}
