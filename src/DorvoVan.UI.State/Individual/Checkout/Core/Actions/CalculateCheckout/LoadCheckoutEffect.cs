/*
 * Handles checkout recalculation requests for Fluxor. It resolves the user id from the claims in
 * UserState and asks the billing client to price the chosen year, tier, bundle tier, discount code
 * and expert review. The returned line items are adapted into a sorted set and sent on in
 * CalculateCheckoutAction. API, cancellation and HTTP failures go through the shared error handler
 * and then OnError, which dispatches CalculateCheckoutFailedAction. Result is completed with true
 * on success, false on those failures, and with the exception for anything else, which is then
 * rethrown.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;

public class LoadCheckoutEffect : IApiEffect<CalculateCheckoutActionRequest>, IEffect
{
    private readonly IUserIdentityResolver _identityResolver;
    private readonly IState<UserState> _userState;
    private readonly IAdapter<LineItem, LineItemModel> _adapter;
    private readonly BillingServiceClient _client;
    private readonly IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadCheckoutEffect(
        IUserIdentityResolver identityResolver,
        IState<UserState> userState,
        IAdapter<LineItem, LineItemModel> adapter,
        BillingServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler
    )
    {
        _identityResolver = identityResolver;
        _userState = userState;
        _adapter = adapter;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(
        CalculateCheckoutActionRequest action,
        IDispatcher dispatcher
    )
    {
        var year = action.Year;

        // With no year there is nothing to price. The failed action ends the loading state and
        // Result is completed with false so anyone awaiting it is released.
        if (year is null)
        {
            dispatcher.Dispatch(new CalculateCheckoutFailedAction());
            action.Result?.TrySetResult(false);
            return;
        }

        // The user id is read from the claims held in UserState at the moment the effect runs.
        var userId = _identityResolver.GetUserId(_userState.Value.Claims);

        var result = await _client.CalculateCheckoutAsync(
            userId,
            year,
            action.SelectedReportTierId,
            action.DiscountCode,
            action.IncludeExpertReview,
            action.SelectedBundleReportTierId
        );

        // ToImmutableSortedSet orders items with LineItem's default comparer, and items that
        // compare as equal collapse into one entry.
        var lineItems = result.LineItems
            .Select(x => _adapter.ToLocal(x))
            .ToImmutableSortedSet();

        // The tier ids come from the billing result, not from the request, so the reducer stores
        // the tiers that billing priced. The discount fields and the expert review flag come from
        // the request.
        dispatcher.Dispatch(new CalculateCheckoutAction()
        {
            SelectedYear = year.Value,
            DiscountCode = action.DiscountCode,
            DiscountCodeApplied = action.DiscountCodeApplied,
            LineItems = lineItems,
            TotalAmountInCents = result.TotalAmountInCents,
            IncludeExpertReview = action.IncludeExpertReview,
            InvoiceId = result.InvoiceId,
            PaymentIntentId = result.PaymentIntentId,
            PaymentIntentSecret = result.PaymentIntentSecret,
            SelectedReportTierId = result.SelectedReportTierId,
            SelectedBundleReportTierId = result.SelectedBundleReportTierId
        });

        // Result is set only after the dispatch, so a caller resumed by it continues after the
        // success action has been dispatched.
        action.Result?.TrySetResult(true);
    }

    /// <summary>
    /// Ends the loading state through the failed action and completes Result with false.
    /// </summary>
    public ValueTask OnError(
        DorvoVan.UI.API.Clients.Exceptions.ApiException ex,
        bool wasErrorCodeHandled,
        CalculateCheckoutActionRequest action,
        IDispatcher dispatcher
    )
    {
        dispatcher.Dispatch(new CalculateCheckoutFailedAction());

        action.Result?.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor calls this to decide which actions reach HandleAsync; only
    /// CalculateCheckoutActionRequest does.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is CalculateCheckoutActionRequest;

    /// <summary>
    /// Wraps transport failures in ApiException, so the shared error handler and OnError treat them
    /// the same way as API errors.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((CalculateCheckoutActionRequest)action, dispatcher);
        }
        catch (DorvoVan.UI.API.Clients.Exceptions.ApiException ex)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (CalculateCheckoutActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // A cancellation whose inner exception is a TimeoutException is reported as status
            // 408; any other cancellation is reported as 499.
            var statusCode = canceled.InnerException is TimeoutException ? 408 : 499;
            var ex = new DorvoVan.UI.API.Clients.Exceptions.ApiException(canceled.Message, statusCode, canceled);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (CalculateCheckoutActionRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // Network-level HTTP failures are reported as status 500.
            var ex = new DorvoVan.UI.API.Clients.Exceptions.ApiException(requestException.Message, 500, requestException);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (CalculateCheckoutActionRequest)action, dispatcher);
        }
        catch (Exception e)
        {
            ((CalculateCheckoutActionRequest)action).Result?.TrySetException(e);
            // Any other exception fails Result with that exception and then propagates out of the
            // effect.
            throw;
        }
    }
}
