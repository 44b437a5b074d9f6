/*
 * Fluxor effect for a referral-email request. It may first save the user's first and last name
 * through the user service. It then asks the billing service to send referral emails to the given
 * addresses for the current user, and dispatches a success action. API, cancellation and HTTP
 * exceptions become an ApiException, go through the shared error handler, and end in a failure
 * action. Any other exception propagates out of HandleAsync.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.Extensions.Logging;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Promoter.Effects;

public class SendReferralEmailEffect : IApiEffect<SendReferralEmailRequest>
{
    private readonly BillingServiceClient _billingClient;
    private readonly IState<UserState> _userState;
    private readonly DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver _userIdentityResolver;
    private readonly UserServiceClient _userServiceClient;
    private readonly IIndividualProvider _individualProvider;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public SendReferralEmailEffect(BillingServiceClient billingClient,
        IState<UserState> userState,
        DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver userIdentityResolver,
        UserServiceClient userServiceClient,
        IIndividualProvider individualProvider,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _billingClient = billingClient;
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _userServiceClient = userServiceClient;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(SendReferralEmailRequest action, IDispatcher dispatcher)
    {
        // If either name is null or empty, the name update is skipped and only the emails are
        // sent. The update runs before the send, so if it throws, no emails go out.
        if (!string.IsNullOrEmpty(action.FirstName) && !string.IsNullOrEmpty(action.LastName))
        {
            var individualId = await _individualProvider.GetIndividualId();
            var updateCommand = new EditIndividualCommand()
            {
                FirstName = action.FirstName,
                LastName = action.LastName
            };
            await _userServiceClient.EditIndividualAsync(individualId, updateCommand);
        }

        // The user id is resolved from the claims held in UserState when the request is handled.
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);
        // The immutable address list is copied into a plain list for the command. An empty list is
        // passed on as it is.
        var command = new SendReferralEmailCommand
        {
            EmailAddresses = action.EmailAddresses.ToList()
        };

        await _billingClient.SendReferralEmailAsync(userId, command);

        // Reached only when both awaited calls completed without throwing.
        dispatcher.Dispatch(new SendReferralEmailAction());
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SendReferralEmailRequest action,
        IDispatcher dispatcher)
    {
        // The failure action is dispatched whether or not the error handler recognised the error
        // code.
        dispatcher.Dispatch(new SendReferralEmailRequestFailed());

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Only SendReferralEmailRequest instances pass this check, which keeps the casts in
    /// HandleAsync valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is SendReferralEmailRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SendReferralEmailRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (SendReferralEmailRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException, as HttpClient raises on
            // timeout, maps to 408. Any other cancellation maps to 499.
            var isTimeoutException = ex.InnerException is TimeoutException;
            var apiException = new ApiException(
                ex.Message,
                isTimeoutException ? 408 : 499,
                ex
            );

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (SendReferralEmailRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Network-level request failures are wrapped with status 500, so the error handler
            // always receives an ApiException.
            var apiException = new ApiException(ex.Message, 500, ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (SendReferralEmailRequest)action, dispatcher);
        }
    }
}
