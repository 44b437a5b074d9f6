/*
 * Loads the current user's purchase history into the billing state. A LoadBillingRequestAction
 * first marks the state as Loading, and the effect then fetches purchases for the user ID resolved
 * from the stored claims. It converts them to local models and dispatches LoadBillingAction, whose
 * reducer stores them and marks the state Loaded. API, timeout, cancellation and HTTP failures are
 * turned into an ApiException, passed to the shared error handler, and then to the interface's
 * OnError.
 */
using Fluxor;
using System.Collections.Immutable;
using Blazored.LocalStorage;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Billing.Models;
using DorvoVan.UI.State.Features.Individual.Billing.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Billing.Actions.LoadBilling;

public record LoadBillingAction
{
    public ImmutableList<Purchase> Purchases { get; init; } = [];
}

/// <summary>
/// The ClaimList parameter is tagged with DependsOn("ClaimList"), linking this load to the claim
/// list it needs.
/// </summary>
public record LoadBillingRequestAction([DependsOn("ClaimList")] ClaimList ClaimList) : ILoadAction<BillingState>;

public class LoadBillingEffect(
    IUserIdentityResolver identityResolver,
    IState<UserState> userState,
    IAdapter<Purchase, PurchaseModel> adapter,
    BillingServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<LoadBillingRequestAction>, IEffect
{
    public async Task HandleRequestAsync(LoadBillingRequestAction action, IDispatcher dispatcher)
    {
        // The user ID comes from the claims already held in UserState, not from the action, so the
        // claims must be loaded before this runs.
        var purchases = await client.GetPurchasesAsync(identityResolver.GetUserId(userState.Value.Claims));

        dispatcher.Dispatch(new LoadBillingAction
        {
            Purchases =  purchases.Select(x => adapter.ToLocal(x)).OrderByDescending(x => x.Year).ToList().ToImmutableList()
        });
    }

    /// <summary>
    /// The cast in HandleAsync depends on this filter, which lets through only
    /// LoadBillingRequestAction.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadBillingRequestAction;

    /// <summary>
    /// Exceptions of any other type propagate out of this method unchanged.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadBillingRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            await ReportErrorAsync(ex, (LoadBillingRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout inside the HTTP call appears as a TaskCanceledException wrapping a
            // TimeoutException, which maps to 408; any other cancellation maps to 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(ex.Message, statusCode, ex), (LoadBillingRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport-level failures have no HTTP status, so they are reported as 500.
            await ReportErrorAsync(new ApiException(ex.Message, 500, ex), (LoadBillingRequestAction)action, dispatcher);
        }
    }

    private async Task ReportErrorAsync(ApiException ex, LoadBillingRequestAction action, IDispatcher dispatcher)
    {
        // The false argument is passed through unchanged; the handler's result tells OnError
        // whether the status code was already dealt with.
        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);

        // The cast is needed because this class has no OnError of its own, so the interface's
        // version is called.
        await ((IApiEffect<LoadBillingRequestAction>)this).OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }
}

public class LoadBillingRequestReducer : Reducer<BillingState, LoadBillingRequestAction>
{
    public override BillingState Reduce(BillingState state, LoadBillingRequestAction action) =>
        state with { LoadingValue = LoadingValue.Loading };
}

public class LoadBillingReducer : Reducer<BillingState, LoadBillingAction>
{
    /// <summary>
    /// Replaces the whole purchase list rather than merging with it.
    /// </summary>
    public override BillingState Reduce(BillingState state, LoadBillingAction action) =>
        state with { LoadingValue = LoadingValue.Loaded, Purchases = action.Purchases };
}
