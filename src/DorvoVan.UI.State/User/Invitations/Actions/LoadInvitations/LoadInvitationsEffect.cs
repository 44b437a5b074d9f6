/*
 * Loads the current user's invitations. It reads the user id from the claims on the request
 * action, calls the user service, converts each API invitation through the adapter, and dispatches
 * the result as a LoadInvitationsAction. OnError, given an ApiException, dispatches
 * LoadInvitationsRequestActionFailed instead. The request reducer sets Loading beforehand, and
 * either the success or the failure reducer then sets Loaded.
 */
using System.Collections.Immutable;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Invitation = DorvoVan.UI.State.Features.User.Invitations.Models.Invitation;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations
{
    public class LoadInvitationsEffect : IApiEffect<LoadInvitationsRequestAction>
    {
        private readonly IUserIdentityResolver _identityResolver;
        private readonly IAdapter<Invitation, API.Clients.UserService.Invitation> _adapter;
        private readonly UserServiceClient _client;
        private readonly API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;
        /// <summary>
        /// Exposes the injected error handler as the IApiEffect contract requires.
        /// </summary>
        public API.Clients.Abstractions.IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

        public LoadInvitationsEffect(
            IUserIdentityResolver identityResolver,
            IAdapter<Invitation, API.Clients.UserService.Invitation> adapter,
            UserServiceClient client,
            API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
        {
            _identityResolver = identityResolver;
            _adapter = adapter;
            _client = client;
            _apiRequestErrorHandler = apiRequestErrorHandler;
        }

        public async Task HandleRequestAsync(LoadInvitationsRequestAction action, IDispatcher dispatcher)
        {
            // The claims come from the request action, whose ClaimList is marked as depending on
            // UserState.ClaimList, so the user state supplies the id.
            var userId = _identityResolver.GetUserId(action.ClaimList.Claims);

            var invitations = await _client.GetInvitationsAllAsync(
                userId!,
                (string?)null);

            // The dictionary is keyed by each local invitation's Id. Being sorted, it iterates in
            // Guid order regardless of the order the API returns.
            dispatcher
                .Dispatch(new LoadInvitationsAction
                {
                    Invitations = invitations
                        .Select(i => _adapter.ToLocal(i))
                        .ToImmutableSortedDictionary(i => i.Id, i => i)
                });
        }

        /// <summary>
        /// Dispatches the failure action whether or not the error code was already handled.
        /// </summary>
        public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadInvitationsRequestAction action,
            IDispatcher dispatcher)
        {
            dispatcher.Dispatch(new LoadInvitationsRequestActionFailed());

            return ValueTask.CompletedTask;
        }
    }
}
