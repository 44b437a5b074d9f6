/*
 * Performs a discount code status change against the billing service and turns the outcome into
 * follow-up actions. Fluxor asks ShouldReactToAction about each dispatched action and calls
 * HandleAsync only for SetDiscountCodeStatusActionRequest. HandleAsync runs HandleRequestAsync,
 * which sends a toggle command and then dispatches SetDiscountCodeStatusAction with the requested
 * flag. API, cancellation and HTTP failures are all turned into an ApiException and passed first
 * to the shared error handler and then to OnError. OnError dispatches
 * SetDiscountCodeStatusFailedAction so that the code's loading flag is set back to Loaded.
 */
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.SetDiscountCodeStatus;

/// <summary>
/// Creates a new instance of SetDiscountCodeStatusEffect
/// </summary>
public class SetDiscountCodeStatusEffect : IApiEffect<SetDiscountCodeStatusActionRequest>
{
    private readonly BillingServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// Creates a new instance of SetDiscountCodeStatusEffect
    /// </summary>
    public SetDiscountCodeStatusEffect(BillingServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <inheritdoc />
    public async Task HandleRequestAsync(SetDiscountCodeStatusActionRequest action, IDispatcher dispatcher)
    {
        // Only the id goes into the command; action.Enabled is used only in the success action
        // dispatched below.
        var request = new ToggleDiscountCommand
        {
            Id = action.Id
        };

        // The success action is dispatched only if this await completes without throwing.
        await _client.ToggleDiscountAsync(request);

        dispatcher.Dispatch(new SetDiscountCodeStatusAction
        {
            Id = action.Id,
            Enabled = action.Enabled
        });
    }

    /// <inheritdoc />
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SetDiscountCodeStatusActionRequest action, IDispatcher dispatcher)
    {
        // This action is dispatched whether or not the error handler reported the error as
        // handled.
        dispatcher.Dispatch(new SetDiscountCodeStatusFailedAction
        {
            Id = action.Id
        });

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is SetDiscountCodeStatusActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (SetDiscountCodeStatusActionRequest)action;
        ApiException error;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            // Returning here skips the error path, which runs only when one of the catches below
            // has set error.
            return;
        }
        catch (ApiException ex)
        {
            error = ex;
        }
        catch (TaskCanceledException ex)
        {
            // Cancellation caused by a timeout becomes status 408, and any other cancellation
            // becomes 499.
            error = new ApiException(ex.Message, ex.InnerException is TimeoutException ? 408 : 499, ex);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures are reported as status 500.
            error = new ApiException(ex.Message, 500, ex);
        }

        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(error, false);
        await OnError(error, wasErrorCodeHandled, request, dispatcher);
    }
}
