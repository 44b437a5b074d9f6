/*
 * Holds the invitation being answered, its token and the loading flag; Unload and the initial
 * state both reset to Empty, which is unloaded with no invitation or token.
 */
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Store;

public record SingleInvitationState : ILoadable<SingleInvitationState>
{
    public Invitation Invitation { get; init; }

    public string Token { get; init; }

    public LoadingValue LoadingValue { get; init; }

    public SingleInvitationState Unload()
        => Empty;

    public static SingleInvitationState Empty => new()
    {
        LoadingValue = LoadingValue.Unloaded,
        Invitation = default,
    };
}
