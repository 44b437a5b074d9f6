/*
 * Closes the shared unload reducer over AccountsState, resetting it through its own Unload method.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class AccountsStateUnloadReducer : UnloadStateReducer<AccountsState>
{
}
