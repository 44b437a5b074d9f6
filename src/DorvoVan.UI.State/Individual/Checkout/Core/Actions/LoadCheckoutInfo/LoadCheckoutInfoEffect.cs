/*
 * Loads checkout info for a year by calling the billing service for the current user and
 * dispatching the mapped result. Fluxor calls the explicit IEffect members: ShouldReactToAction
 * picks out load requests, and HandleAsync runs the request. On failure HandleAsync turns the
 * known exception types into an ApiException, lets the shared error handler see it, then
 * dispatches the failure action. Any other exception type passes through uncaught.
 */
using System.Collections.Immutable;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadCheckoutInfo;

public class LoadCheckoutInfoEffect(
    IUserIdentityResolver identityResolver,
    IState<UserState> userState,
    IAdapter<ReportTier, ReportTierModel> reportTierAdapter,
    IAdapter<AddOn, AddOnModel> addOnAdapter,
    IAdapter<ReportBundleOffer, ReportBundleOfferModel> reportBundleOfferAdapter,
    BillingServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadCheckoutInfoActionRequest>, IEffect
{
    public async Task HandleRequestAsync(LoadCheckoutInfoActionRequest action, IDispatcher dispatcher)
    {
        // The user id comes from the claims currently held in UserState, so the call is made for
        // whichever user is in state when the request runs.
        var userId = identityResolver.GetUserId(userState.Value.Claims);
        var response = await client.GetCheckoutInfoAsync(userId, action.Year);

        dispatcher.Dispatch(new LoadCheckoutInfoAction
        {
            BillingPlanType = response.BillingPlanType,
            TayYear = action.Year,
            ReportBundleOffer = response.ReportBundleOffer == null 
                ? new ReportBundleOffer() 
                : reportBundleOfferAdapter.ToLocal(response.ReportBundleOffer),
            ReportTiers = response.ReportTiers.Select(o => reportTierAdapter.ToLocal(o)).ToImmutableList(),
            AddOns = response.AddOns.Select(o => addOnAdapter.ToLocal(o)).ToImmutableList()
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadCheckoutInfoActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadCheckoutInfoFailedAction());
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadCheckoutInfoActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadCheckoutInfoActionRequest)action;
        ApiException ex;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            // Returning here keeps the error path below for failures only.
            return;
        }
        catch (ApiException apiException)
        {
            ex = apiException;
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancel caused by a timeout becomes status 408, and any other cancel becomes 499.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            ex = new ApiException(canceledException.Message, statusCode, canceledException);
        }
        catch (HttpRequestException httpException)
        {
            // Network-level request failures are reported with status 500.
            ex = new ApiException(httpException.Message, 500, httpException);
        }

        // The handler's result is passed on, but OnError dispatches the failure action whether or
        // not the error was handled.
        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
        await OnError(ex, wasErrorCodeHandled, request, dispatcher);
    }
}
