/*
 * Sends a new email-verification message for the signed-in user and tracks it in onboarding state.
 * Dispatching a ResendEmailVerificationActionRequest sets the loading flag through its reducer and
 * also starts the effect. The effect resolves the user id from the user claims and calls the user
 * service. After a successful call it dispatches ResendEmailVerificationAction; after a failure
 * routed through OnError it dispatches ResendEmailVerificationRequestFailed. Both of those
 * reducers set the flag back to Loaded, and the caller can await the request's Result to learn
 * whether the send succeeded.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ResendEmailVerification;

/// <summary>
/// Carries the link the verification email should lead to, plus a completion source that the effect
/// settles with true, false or an exception.
/// </summary>
public record ResendEmailVerificationActionRequest : IActionResult<bool>
{
    public required string RedirectUrl { get; init; }
    /// <summary>
    /// A new source is created for each request, so each dispatch has its own awaitable outcome.
    /// Because the effect uses the TrySet methods, a second completion attempt returns false
    /// instead of throwing.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}

public record ResendEmailVerificationAction;
public record ResendEmailVerificationRequestFailed();

public class ResendEmailVerificationEffect : IApiEffect<ResendEmailVerificationActionRequest>, IEffect
{
    private readonly IState<UserState> _userState;
    private readonly IUserIdentityResolver _userIdentityResolver;
    private readonly UserServiceClient _client;
    private readonly IApiRequestErrorHandler _apiRequestErrorHandler;

    public ResendEmailVerificationEffect(IState<UserState> userState, IUserIdentityResolver userIdentityResolver, UserServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(ResendEmailVerificationActionRequest action, IDispatcher dispatcher)
    {
        // The user id comes from the claims currently held in UserState, so this needs a signed-in
        // user.
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);
        
        await _client.SendVerificationEmailAsync(userId, new SendVerificationEmailCommand() {
            CompleteEmailVerificationUrl = action.RedirectUrl
        });
        
        // Dispatched only after the API call returns, so the Loaded flag and the true result come
        // together.
        dispatcher.Dispatch(new ResendEmailVerificationAction());
        action.Result?.TrySetResult(true);
    }

    /// <summary>
    /// The failure action and the false result are produced whether or not the shared error handler
    /// already dealt with the status code.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, ResendEmailVerificationActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new ResendEmailVerificationRequestFailed());
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is ResendEmailVerificationActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((ResendEmailVerificationActionRequest)action, dispatcher);
        }
        catch (ApiException apiException)
        {
            await ReportErrorAsync(apiException, (ResendEmailVerificationActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // Maps transport errors to a status code so they share one error path. An HttpClient
            // timeout surfaces as a TaskCanceledException wrapping a TimeoutException and becomes
            // 408, any other cancellation becomes 499, and an HttpRequestException below becomes
            // 500.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(canceledException.Message, statusCode, canceledException), (ResendEmailVerificationActionRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            await ReportErrorAsync(new ApiException(requestException.Message, 500, requestException), (ResendEmailVerificationActionRequest)action, dispatcher);
        }
        catch (Exception exception)
        {
            ((ResendEmailVerificationActionRequest)action).Result?.TrySetException(exception);
            // Result has already been faulted with this exception, so callers awaiting it are not
            // left waiting; the exception is then rethrown to Fluxor.
            throw;
        }
    }

    private async Task ReportErrorAsync(ApiException ex, ResendEmailVerificationActionRequest action, IDispatcher dispatcher)
    {
        // The handler's return value only tells OnError whether the status code was already
        // handled; OnError runs in either case.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
        await ((IApiEffect<ResendEmailVerificationActionRequest>)this).OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }
}

/// <summary>
/// Runs on the same dispatch that starts the effect, so the flag shows Loading while the request is
/// in flight.
/// </summary>
public class ResendEmailVerificationRequestReducer : Reducer<OnboardingState, ResendEmailVerificationActionRequest>
{
    public override OnboardingState Reduce(OnboardingState state, ResendEmailVerificationActionRequest action) => state with
    {
        ResendEmailValidationLoading = LoadingValue.Loading
    };
}

public class ResendEmailVerificationActionReducer : Reducer<OnboardingState, ResendEmailVerificationAction>
{
    public override OnboardingState Reduce(OnboardingState state, ResendEmailVerificationAction action) => state with
    {
        ResendEmailValidationLoading = LoadingValue.Loaded
    };
}

/// <summary>
/// A failure ends loading the same way success does, so the UI does not stay in Loading after an
/// error reported through OnError.
/// </summary>
public class ResendEmailVerificationRequestFailedReducer : Reducer<OnboardingState, ResendEmailVerificationRequestFailed>
{
    public override OnboardingState Reduce(OnboardingState state, ResendEmailVerificationRequestFailed action) => state with
    {
        ResendEmailValidationLoading = LoadingValue.Loaded
    };
}
