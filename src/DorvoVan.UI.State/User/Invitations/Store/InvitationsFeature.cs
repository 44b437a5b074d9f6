/*
 * Registers the invitations slice with Fluxor under a display name and starts it from the empty,
 * unloaded state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Invitations.Store;

public class InvitationsFeature : Feature<InvitationsState>
{
    public override string GetName() => "User - Invitations";
    
    protected override InvitationsState GetInitialState()
    {
        return InvitationsState.Empty;
    }
}
