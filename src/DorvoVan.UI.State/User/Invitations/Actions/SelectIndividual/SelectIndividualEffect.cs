/*
 * Reacts to a SelectIndividualActionRequest by looking up the invitation in InvitationsState,
 * working out which party is the other user, and navigating to that user's individual account for
 * the requested Feature. Fluxor calls ShouldReactToAction and then HandleAsync. HandleAsync wraps
 * the request in catches that turn ApiException, cancellation and HTTP failures into an
 * ApiException with a status code. Each error goes first to the shared error handler and then to
 * OnError, which dispatches SelectIndividualActionRequestFailed so its reducer can set the
 * invitation back to Loaded.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.SelectIndividual;

public class SelectIndividualEffect : IApiEffect<SelectIndividualActionRequest>, IEffect
{
    private readonly NavigationManager _navigator;
    private readonly IState<InvitationsState> _invitationsState;
    private readonly IState<UserState> _userState;
    private readonly IUserIdentityResolver _identityResolver;

    private IApiRequestErrorHandler _apiRequestErrorHandler;
    
    public Task HandleRequestAsync(SelectIndividualActionRequest action, IDispatcher dispatcher)
    {
        // Indexes by id, so the invitation must already be in state; the request reducer makes the
        // same lookup.
        var invitation = _invitationsState.Value.Invitations[action.InvitationId];
        
        var userId = _identityResolver.GetUserId(_userState.Value.Claims);
        // The contact is whichever party is not the current user. With userId "a", SenderId "a"
        // and RecipientId "b", contactUserId is "b"; any userId other than the sender yields the
        // sender.
        var contactUserId = userId == invitation.SenderId ? invitation.RecipientId : invitation.SenderId;

        _navigator.SelectIndividualAccount(contactUserId, invitation.IndividualId.ToString(), action.Feature);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Dispatches the failure action whether or not the error handler handled the code, so
    /// wasErrorCodeHandled does not change the outcome here.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SelectIndividualActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new SelectIndividualActionRequestFailed
        {
            InvitationId = action.InvitationId
        });
        
        return ValueTask.CompletedTask;
    }

    public SelectIndividualEffect(NavigationManager navigator, 
        IState<InvitationsState> invitationsState, 
        IState<UserState> userState,
        IUserIdentityResolver identityResolver,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _navigator = navigator;
        _invitationsState = invitationsState;
        _userState = userState;
        _identityResolver = identityResolver;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is SelectIndividualActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SelectIndividualActionRequest)action, dispatcher);
        }
        catch (ApiException apiException)
        {
            await ReportErrorAsync(apiException, (SelectIndividualActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation caused by a timeout maps to 408; any other cancellation maps to 499.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            var error = new ApiException(canceledException.Message, statusCode, canceledException);
            await ReportErrorAsync(error, (SelectIndividualActionRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // Transport failures that arrive as HttpRequestException are reported as status 500.
            var error = new ApiException(requestException.Message, 500, requestException);
            await ReportErrorAsync(error, (SelectIndividualActionRequest)action, dispatcher);
        }
    }

    private async Task ReportErrorAsync(ApiException error, SelectIndividualActionRequest action, IDispatcher dispatcher)
    {
        // The shared handler runs first, and its result is passed on to OnError as
        // wasErrorCodeHandled.
        var handled = await _apiRequestErrorHandler.TryHandleError(error, false);
        await OnError(error, handled, action, dispatcher);
    }
}
