/*
 * Handles an InvitationChanged realtime message by logging which other user it concerns and then
 * dispatching LoadInvitationsRequestAction with the current user's claim list. Every change
 * therefore triggers a full reload of invitations rather than a patch to one entry.
 */
using DorvoVan.Messaging.UserAccountsManager;
using Fluxor;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations;

namespace DorvoVan.UI.State.Features.User.Invitations.Realtime;

public class InvitationChangedEffect : Effect<InvitationChanged>
{
    private readonly IState<UserState> _userState;
    private readonly ILogger _logger;

    public InvitationChangedEffect(IState<UserState> userState,
        ILogger<InvitationChangedEffect> logger)
    {
        _userState = userState;
        _logger = logger;
    }

    public override Task HandleAsync(InvitationChanged action, IDispatcher dispatcher)
    {
        // When action.UserId equals FromUserId, the other party is the To side; otherwise it is
        // the From side. When Data is null, both the id and the name come out null.
        var userIsReceiver = action.UserId == action.Data?.FromUserId;
        var changedUserId = userIsReceiver ? action.Data?.ToUserId : action.Data?.FromUserId;
        var changedUserName = userIsReceiver ? action.Data?.ToName : action.Data?.FromName;
        
        _logger.LogInformation($"[Realtime] - Event received for {nameof(InvitationChanged)} -> '{nameof(action.ChangeType)} - {changedUserId} - {changedUserName}'");
        dispatcher.Dispatch(new LoadInvitationsRequestAction(_userState.Value.ClaimList));
        return Task.CompletedTask;
    }
}
