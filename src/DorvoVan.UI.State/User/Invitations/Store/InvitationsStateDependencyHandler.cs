/*
 * Makes invitation loading wait on the user state: loading may start once the user state reports
 * Loaded. The load action carries that user's claim list. Subscribing forwards the callback to
 * user-state changes, so the dependency check can run again.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.User.Invitations.Store;

public class InvitationsStateDependencyHandler : IStateDependencyHandler<InvitationsState>
{
    private readonly IStateLoader<UserState> _userState;

    public InvitationsStateDependencyHandler(IStateLoader<UserState> userState)
    {
        _userState = userState;
    }

    /// <summary>
    /// Reads ClaimList at call time, so it relies on CheckDependencies having returned true first.
    /// </summary>
    public object CreateLoadStateAction() => new LoadInvitationsRequestAction(_userState.Value.ClaimList);

    public bool CheckDependencies() => _userState.LoadingState == LoadingValue.Loaded;

    public IDisposable Subscribe(Action callback)
    {
        return new DisposableGroup([_userState.Subscribe(callback)]);
    }
}
