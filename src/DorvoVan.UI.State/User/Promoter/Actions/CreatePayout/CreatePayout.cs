/*
 * Sends a payout request for the signed-in user to the billing service and tracks it in
 * PayoutLoadingValue on the promoter state. The request action's reducer sets Loading while the
 * effect calls the API. On success the effect dispatches CreatePayoutAction, queues a promoter
 * reload and passes true to the caller's callback. On failure it dispatches the failed action and
 * passes false. Both outcomes set PayoutLoadingValue back to Loaded, so only the callback's
 * argument tells them apart.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.CreatePayout;

/// <summary>
/// OnResponse receives true after the API call succeeds and false from OnError.
/// </summary>
public record CreatePayoutActionRequest(Action<bool> OnResponse);

public record CreatePayoutAction;

public record CreatePayoutActionRequestFailed;

public class CreatePayoutEffect : IApiEffect<CreatePayoutActionRequest>
{
    private readonly IState<UserState> _userState;
    private readonly DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver _userIdentityResolver;
    private readonly BillingServiceClient _billingClient;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    public CreatePayoutEffect(IState<UserState> userState, DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver userIdentityResolver, BillingServiceClient billingClient, API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _billingClient = billingClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) => action is CreatePayoutActionRequest;

    /// <summary>
    /// Turns the three caught failure kinds into ApiException with a status code. An ApiException
    /// passes through unchanged. A cancelled task becomes 408 when its inner exception is a
    /// TimeoutException and 499 otherwise. An HttpRequestException becomes 500. The error handler
    /// sees each one first, then OnError runs whatever the handler returned.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((CreatePayoutActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (CreatePayoutActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            var isTimeout = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, handled, (CreatePayoutActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiEx = new ApiException(ex.Message, 500, ex);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, handled, (CreatePayoutActionRequest)action, dispatcher);
        }
    }

    /// <summary>
    /// The user id comes from the user state's claims at the moment the effect runs. The success
    /// dispatches follow the awaited call, so an exception from CreatePayoutAsync skips them and
    /// lands in the catch blocks.
    /// </summary>
    public async Task HandleRequestAsync(CreatePayoutActionRequest action, IDispatcher dispatcher)
    {
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);

        await _billingClient.CreatePayoutAsync(userId);

        dispatcher.Dispatch(new CreatePayoutAction());
        // Reloads promoter data after the payout so the store reflects it, passing Silent through
        // to that load request.
        dispatcher.Dispatch(new LoadPromoterActionRequest { Silent = true });
        action.OnResponse(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, CreatePayoutActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new CreatePayoutActionRequestFailed());
        action.OnResponse(false);
        return ValueTask.CompletedTask;
    }
}

public class CreatePayoutRequestReducer : Reducer<PromoterState, CreatePayoutActionRequest>
{
    public override PromoterState Reduce(PromoterState state, CreatePayoutActionRequest action)
    {
        return state with { PayoutLoadingValue = LoadingValue.Loading };
    }
}

public class CreatePayoutReducer : Reducer<PromoterState, CreatePayoutAction>
{
    public override PromoterState Reduce(PromoterState state, CreatePayoutAction action)
    {
        return state with { PayoutLoadingValue = LoadingValue.Loaded };
    }
}

public class CreatePayoutRequestFailedReducer : Reducer<PromoterState, CreatePayoutActionRequestFailed>
{
    public override PromoterState Reduce(PromoterState state, CreatePayoutActionRequestFailed action)
    {
        return state with { PayoutLoadingValue = LoadingValue.Loaded };
    }
}
