/*
 * Records what the user intends to use the platform for and moves onboarding forward. Dispatching
 * SavePlatformPurposeRequest stores the choice in OnboardingState right away through its reducer
 * and also starts the effect. The effect resolves the user id from the claims and saves the choice
 * through the user service. On success it dispatches the next-step request. On a failure routed
 * through OnError it dispatches SavePlatformPurposeRequestFailed, whose reducer clears the stored
 * choice again.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SavePlatformPurpose;

/// <summary>
/// Handled both by the effect that saves the choice and by the reducer that stores it in state.
/// </summary>
public record SavePlatformPurposeRequest(PlatformPurpose PlatformPurpose);
public record SavePlatformPurposeRequestFailed();

public class SavePlatformPurposeEffect : IApiEffect<SavePlatformPurposeRequest>, IEffect
{
    private readonly UserServiceClient _userServiceClient;
    private readonly IUserIdentityResolver _userIdentityResolver;
    private readonly IState<UserState> _userState;
    private readonly IApiRequestErrorHandler _apiRequestErrorHandler;

    public SavePlatformPurposeEffect(UserServiceClient userServiceClient, IUserIdentityResolver userIdentityResolver, IState<UserState> userState, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userServiceClient = userServiceClient;
        _userIdentityResolver = userIdentityResolver;
        _userState = userState;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Onboarding advances only after the save call returns without an exception.
    /// </summary>
    public async Task HandleRequestAsync(SavePlatformPurposeRequest action, IDispatcher dispatcher)
    {
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);
        await _userServiceClient.SetPlatformPurposeAsync(userId, new SetPlatformPurposeCommand { 
            PlatformPurpose = action.PlatformPurpose
        });
        // Hands control to the onboarding step flow instead of changing the step directly here.
        dispatcher.Dispatch(new OnboardingToNextStepAction.Request());
    }

    /// <summary>
    /// Ignores wasErrorCodeHandled, so the rollback is dispatched for every error that reaches this
    /// method.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SavePlatformPurposeRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new SavePlatformPurposeRequestFailed());
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is SavePlatformPurposeRequest;

    /// <summary>
    /// Only ApiException, TaskCanceledException and HttpRequestException are caught; any other
    /// exception leaves this method without the rollback dispatch.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SavePlatformPurposeRequest)action, dispatcher);
        }
        catch (ApiException apiException)
        {
            await ReportErrorAsync(apiException, (SavePlatformPurposeRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A timeout, seen as a TimeoutException inside the cancellation, becomes 408 and any
            // other cancellation becomes 499. An HttpRequestException below becomes 500.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(canceledException.Message, statusCode, canceledException), (SavePlatformPurposeRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            await ReportErrorAsync(new ApiException(requestException.Message, 500, requestException), (SavePlatformPurposeRequest)action, dispatcher);
        }
    }

    private async Task ReportErrorAsync(ApiException ex, SavePlatformPurposeRequest action, IDispatcher dispatcher)
    {
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
        await ((IApiEffect<SavePlatformPurposeRequest>)this).OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }
}

/// <summary>
/// Sets the choice optimistically, as soon as the request is dispatched and before the server has
/// answered.
/// </summary>
public class SavePlatformPurposeReducer : Reducer<OnboardingState, SavePlatformPurposeRequest>
{
    public override OnboardingState Reduce(OnboardingState state, SavePlatformPurposeRequest action) => state with
    {
        SelectedPlatformPurpose = action.PlatformPurpose
    };
}

/// <summary>
/// Rolls the optimistic choice back to null, so state shows no saved purpose after a failure.
/// </summary>
public class SavePlatformPurposeFailedReducer : Reducer<OnboardingState, SavePlatformPurposeRequestFailed>
{
    public override OnboardingState Reduce(OnboardingState state, SavePlatformPurposeRequestFailed action) => state with
    {
        SelectedPlatformPurpose = null
    };
    
}
