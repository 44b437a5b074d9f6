/*
 * Loads expert-review checkout data in response to LoadExpertReviewCheckoutActionRequest. It first
 * asks the billing service whether expert review is enabled. If it is, it starts a checkout for
 * the current user, converts the returned line items and dispatches a success action with the
 * payment details; otherwise it dispatches that action with Enabled false. Fluxor calls it through
 * the explicit IEffect members, which turn API, cancellation and HTTP failures into an
 * ApiException, pass it to the shared error handler, then dispatch a failure action.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;


namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;

public class LoadExpertReviewEffect : IApiEffect<LoadExpertReviewCheckoutActionRequest>, IEffect
{

    private readonly IUserIdentityResolver _identityResolver;

    private readonly BillingServiceClient _billingService;

    private readonly IState<UserState> _userState;

    private readonly IAdapter<LineItem, LineItemModel> _adapter;

    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadExpertReviewCheckoutActionRequest action, IDispatcher dispatcher)
    {
        var review = await _billingService.GetExpertReviewInfoAsync();
        if (review.Enabled)
        {
            // The user id is resolved from the claims held in UserState at this moment.
            var userId = _identityResolver.GetUserId(_userState.Value.Claims);
            var paymentModel = await _billingService.ExpertReviewCheckoutAsync(userId);
            // Each billing line item is adapted to a local LineItem and sorted by its default
            // comparer; items that compare equal are kept only once.
            var lineItems = paymentModel.LineItems
                .Select(x => _adapter.ToLocal(x))
                .ToImmutableSortedSet();

            dispatcher.Dispatch(new LoadExpertReviewCheckoutAction
            {
                InvoiceId = paymentModel.InvoiceId,
                PaymentIntentId = paymentModel.PaymentIntentId,
                PaymentIntentSecret = paymentModel.PaymentIntentSecret,
                TotalAmountInCents = paymentModel.TotalAmountInCents,
                LineItems = lineItems,
                Enabled = true
            });
        }
        else
        {
            // Only Enabled is set here, so the reducer writes the action's default values over the
            // payment fields and total.
            dispatcher.Dispatch(new LoadExpertReviewCheckoutAction
            {
                Enabled = false
            });
        }
    }

    /// <summary>
    /// The failure action lets the failure reducer move the state out of Loading, whatever the
    /// error handler did.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadExpertReviewCheckoutActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadExpertReviewCheckoutRequestFailed());
        return ValueTask.CompletedTask;
    }
    public LoadExpertReviewEffect(IUserIdentityResolver identityResolver, BillingServiceClient billingService, IState<UserState> userState, IAdapter<LineItem, LineItemModel> adapter, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _identityResolver = identityResolver;
        _billingService = billingService;
        _userState = userState;
        _adapter = adapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    /// <summary>
    /// Only the request action is routed here, which is what makes the casts in HandleAsync hold.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadExpertReviewCheckoutActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadExpertReviewCheckoutActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasHandled, (LoadExpertReviewCheckoutActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // HttpClient reports a timeout as a TaskCanceledException wrapping a TimeoutException,
            // which is mapped to 408; any other cancellation becomes 499.
            var wasTimeout = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, wasTimeout ? 408 : 499, ex);

            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasHandled, (LoadExpertReviewCheckoutActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // HTTP request failures are reported with status 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasHandled, (LoadExpertReviewCheckoutActionRequest)action, dispatcher);
        }
    }

}
