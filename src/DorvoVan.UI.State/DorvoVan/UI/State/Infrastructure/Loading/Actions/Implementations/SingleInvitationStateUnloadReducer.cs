/*
 * Unload reducer for SingleInvitationState, inheriting a Reduce that returns the state's Unload
 * result.
 */
using DorvoVan.UI.State.Features.User.SingleInvitation.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class SingleInvitationStateUnloadReducer : UnloadStateReducer<SingleInvitationState>
{
}
