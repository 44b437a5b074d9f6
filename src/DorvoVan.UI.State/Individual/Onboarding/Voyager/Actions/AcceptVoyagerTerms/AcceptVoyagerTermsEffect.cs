/*
 * Handles an AcceptVoyagerTermsRequest by recording the user's consent through the user service.
 * It reports the outcome both to the store and to the request's Result task. Fluxor uses the
 * explicit IEffect members: ShouldReactToAction selects the request, and HandleAsync runs
 * HandleRequestAsync. Cancellation and HTTP failures are turned into ApiException and, like API
 * errors, go through the shared error handler and then OnError. On success the effect dispatches
 * AcceptVoyagerTermsAction and completes Result with true. On a mapped failure it dispatches
 * AcceptVoyagerTermsRequestFailed and completes Result with false.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;

public class AcceptVoyagerTermsEffect(
    UserServiceClient userServiceClient,
    IState<UserState> userState,
    IUserIdentityResolver userIdentityResolver,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<AcceptVoyagerTermsRequest>, IEffect
{
    private readonly UserServiceClient _userServiceClient = userServiceClient;
    private readonly IState<UserState> _userState = userState;
    private readonly IUserIdentityResolver _userIdentityResolver = userIdentityResolver;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    /// <inheritdoc />
    public async Task HandleRequestAsync(AcceptVoyagerTermsRequest action, IDispatcher dispatcher)
    {
        // Takes the user id from the claims held in the current UserState.
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);
        var request = new UpdateVoyagerConsentCommand
        {
            Consent = true
        };

        await _userServiceClient.UpdateVoyagerConsentAsync(userId, request);
        dispatcher.Dispatch(new AcceptVoyagerTermsAction());

        // Uses TrySetResult so that a Result already completed does not throw.
        action.Result.TrySetResult(true);
    }

    /// <inheritdoc />
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandler, AcceptVoyagerTermsRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new AcceptVoyagerTermsRequestFailed());
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    /// <inheritdoc />
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is AcceptVoyagerTermsRequest;
    }

    /// <inheritdoc />
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (AcceptVoyagerTermsRequest)action;

        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException apiException)
        {
            await HandleApiErrorAsync(apiException, request, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // An inner TimeoutException marks a timeout and maps to 408. Any other cancellation
            // maps to 499.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            await HandleApiErrorAsync(new ApiException(canceledException.Message, statusCode, canceledException),
                request, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            await HandleApiErrorAsync(new ApiException(httpException.Message, 500, httpException),
                request, dispatcher);
        }
        catch (Exception exception)
        {
            // Any other exception faults Result, if there is one, so awaiting callers are
            // released. The exception is then rethrown, and no failure action is dispatched.
            request.Result?.TrySetException(exception);
            throw;
        }
    }

    private async Task HandleApiErrorAsync(ApiException ex, AcceptVoyagerTermsRequest action, IDispatcher dispatcher)
    {
        // Whatever the handler reports is passed on to OnError, which here dispatches the failure
        // action in every case.
        var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
        await OnError(ex, wasHandled, action, dispatcher);
    }
}
