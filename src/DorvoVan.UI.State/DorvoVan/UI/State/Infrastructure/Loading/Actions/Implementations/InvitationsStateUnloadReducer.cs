/*
 * Binds UnloadStateReducer to InvitationsState; the new state is whatever Unload returns.
 */
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class InvitationsStateUnloadReducer : UnloadStateReducer<InvitationsState>
{
}
