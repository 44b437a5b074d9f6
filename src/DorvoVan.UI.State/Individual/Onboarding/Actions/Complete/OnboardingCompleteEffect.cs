/*
 * Finishes onboarding when OnboardingCompleteAction is dispatched: it clears the user's
 * RequiresOnboarding flag through the user service, records an analytics event, then moves to the
 * import page, carrying over any account id held in onboarding state. Fluxor calls the explicit
 * IEffect members; HandleAsync wraps the work and turns API, cancellation and HTTP failures into
 * an ApiException passed to the error handler and then to OnError. Because each step awaits the
 * one before, a failed update skips both the analytics event and the navigation.
 */
using System.Net.Http;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.Complete;

using API.Clients.UserService;

using Fluxor;

using UI.Infrastructure.Analytics.Abstractions;
using UI.Infrastructure.Analytics.Events;
using UI.Infrastructure.Security.Abstractions;

using Microsoft.AspNetCore.Components;

using Store;

using UI.API.Clients.Abstractions;
using UI.API.Clients.Exceptions;

using User.Core.Store;
using UserState = User.Core.Store.UserState;

public class OnboardingCompleteEffect : IApiEffect<OnboardingCompleteAction>
{
    private readonly NavigationManager _navigator;
    private readonly IState<UserState> _userState;
    private readonly IUserIdentityResolver _userIdentityResolver;
    private readonly IState<OnboardingState> _onboardingState;
    private readonly UserServiceClient _client;
    private readonly IAnalytics _analytics;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public OnboardingCompleteEffect(
        NavigationManager navigator,
        IState<UserState> userState,
        IUserIdentityResolver userIdentityResolver,
        IState<OnboardingState> onboardingState,
        UserServiceClient client,
        IAnalytics analytics,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _navigator = navigator;
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _onboardingState = onboardingState;
        _client = client;
        _analytics = analytics;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(OnboardingCompleteAction action, IDispatcher dispatcher)
    {
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);

        await _client.UpdateUserStateAsync(userId, new UpdateUserStateCommand { RequiresOnboarding = false });

        _analytics.Track(new OnboardingCompleteEvent());

        // With AccountIdQueryParam "42" the target becomes "/individual/import?accountId=42"; when
        // it is null, concatenating null adds nothing and the target is "/individual/import".
        var accountIdParams = _onboardingState.Value.AccountIdQueryParam is not null
            ? "?accountId=" + _onboardingState.Value.AccountIdQueryParam
            : null;

        // forceLoad false keeps the navigation inside the running app; replace false adds a
        // browser history entry.
        _navigator.NavigateTo("/individual/import" + accountIdParams, false, false);
    }

    /// <summary>
    /// Limits this effect to OnboardingCompleteAction; Fluxor asks this for every dispatched
    /// action.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is OnboardingCompleteAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        // Only these three exception types are caught; any other escapes to Fluxor.
        try
        {
            await HandleRequestAsync((OnboardingCompleteAction)action, dispatcher);
        }
        catch (ApiException exception)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(exception, false);
            await ((IApiEffect<OnboardingCompleteAction>)this).OnError(exception, handled, (OnboardingCompleteAction)action, dispatcher);
        }
        catch (TaskCanceledException exception)
        {
            // A timeout surfaces as TaskCanceledException with an inner TimeoutException and maps
            // to 408; any other cancellation maps to 499.
            var isTimeout = exception.InnerException is TimeoutException;
            var apiException = new ApiException(exception.Message, isTimeout ? 408 : 499, exception);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await ((IApiEffect<OnboardingCompleteAction>)this).OnError(apiException, handled, (OnboardingCompleteAction)action, dispatcher);
        }
        catch (HttpRequestException exception)
        {
            // HTTP transport failures are reported as status 500.
            var apiException = new ApiException(exception.Message, 500, exception);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await ((IApiEffect<OnboardingCompleteAction>)this).OnError(apiException, handled, (OnboardingCompleteAction)action, dispatcher);
        }
    }
}
