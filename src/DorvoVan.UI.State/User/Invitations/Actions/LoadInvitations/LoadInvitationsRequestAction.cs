/*
 * Requests an invitations load for the given claims. DependsOn links the ClaimList parameter to
 * UserState.ClaimList, which the effect reads.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations
{
    public record LoadInvitationsRequestAction([DependsOn(nameof(UserState.ClaimList))] ClaimList ClaimList) : ILoadAction<InvitationsState>;
}
