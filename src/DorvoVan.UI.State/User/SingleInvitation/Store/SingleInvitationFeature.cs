/*
 * Registers the single-invitation state with Fluxor under a display name, starting from the empty,
 * unloaded state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Store;

public class SingleInvitationFeature : Feature<SingleInvitationState>
{
    public override string GetName()
        => "User - Invitations - Single Invitation";

    protected override SingleInvitationState GetInitialState()
        => SingleInvitationState.Empty;
}
