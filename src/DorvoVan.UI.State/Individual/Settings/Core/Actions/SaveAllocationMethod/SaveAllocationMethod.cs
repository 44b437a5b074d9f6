/*
 * Saves the chosen allocation option for the current individual to the report service, then
 * records it in settings state. A caller dispatches SaveAllocationMethodRequest and can await its
 * Result. The effect sends the option, completes Result with success and dispatches
 * SaveAllocationMethod, which the reducer copies into SelectedReallocationMethod. API,
 * cancellation and transport failures are routed through HandleAsync into OnError, which completes
 * Result with failure and dispatches SaveAllocationMethodFailed.
 */
using Fluxor;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using EnumObject = DorvoVan.UI.API.Clients.Abstractions.EnumObject;
using DorvoVan.UI.API.Clients.Exceptions;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveAllocationMethod;

/// <summary>
/// Dispatched only after the remote update returns, carrying the same id the request held.
/// </summary>
public record SaveAllocationMethod(int AllocationMethod);

public record SaveAllocationMethodRequest(int AllocationMethodId) : IActionResult<ActionResult>
{
    /// <summary>
    /// Completed once per request: true on success, false from OnError, or faulted for unexpected
    /// errors; TrySetResult ignores any later attempt instead of throwing.
    /// </summary>
    public TaskCompletionSource<ActionResult> Result { get; } = new();
}

/// <summary>
/// Dispatched by OnError; no reducer here changes settings state in response to it.
/// </summary>
public record SaveAllocationMethodFailed;

public class SaveAllocationMethodEffect : IApiEffect<SaveAllocationMethodRequest>
{
    private readonly IState<IndividualState> _individualState;
    private readonly ReportServiceClient _reportServiceClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public SaveAllocationMethodEffect(IState<IndividualState> individualState
        , ReportServiceClient reportServiceClient
        , IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualState = individualState;
        _reportServiceClient = reportServiceClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(SaveAllocationMethodRequest action, IDispatcher dispatcher)
    {
        // The individual id is read from state when the request runs, not carried on the action.
        await _reportServiceClient.UpdateSafeHarborConfigurationAsync(_individualState.Value.IndividualId, new UpdateSafeHarborConfigurationCommand
        {
            Option = new SafeHarborGlobalAllocationOptionEnumObject
            {
                Value = action.AllocationMethodId
            }
        });

        // The caller's result is completed before the success action is dispatched to the store.
        action.Result.TrySetResult(new ActionResult(true));
        dispatcher.Dispatch(new SaveAllocationMethod(action.AllocationMethodId));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SaveAllocationMethodRequest action, IDispatcher dispatcher)
    {
        action.Result.TrySetResult(new ActionResult(false));
        dispatcher.Dispatch(new SaveAllocationMethodFailed());

        return ValueTask.CompletedTask;
    }

    #region Effect Lifecycle Methods

    /// <summary>
    /// Every expected failure is normalised to an ApiException with a status code, passed to the
    /// shared error handler, then to OnError with the handler's verdict.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SaveAllocationMethodRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await ((IApiEffect<SaveAllocationMethodRequest>)this).OnError(ex, wasErrorCodeHandled, (SaveAllocationMethodRequest)action, dispatcher);
        }
        catch (TaskCanceledException e)
        {
            // A cancellation wrapping a TimeoutException becomes status 408; any other
            // cancellation becomes 499.
            var isTimeoutException = e.InnerException is TimeoutException;
            var apiException = new ApiException(e.Message, isTimeoutException ? 408 : 499, e);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);

            await ((IApiEffect<SaveAllocationMethodRequest>)this).OnError(apiException, wasErrorCodeHandled, (SaveAllocationMethodRequest)action, dispatcher);
        }
        catch (HttpRequestException e)
        {
            // Transport failures with no HTTP response are reported as status 500.
            var apiException = new ApiException(e.Message, 500, e);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<SaveAllocationMethodRequest>)this).OnError(apiException, wasErrorCodeHandled, (SaveAllocationMethodRequest)action, dispatcher);
        }
        catch (Exception e)
        {
            ((SaveAllocationMethodRequest)action).Result?.TrySetException(e);
            // Any other exception faults the caller's task and is rethrown so the dispatcher still
            // sees it.
            throw;
        }
    }

    /// <summary>
    /// Only the request type reaches this effect; SaveAllocationMethod itself is handled by the
    /// reducer alone.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => (action is SaveAllocationMethodRequest);

    #endregion

}

public class SaveAllocationMethodReducer : Reducer<SettingsState, SaveAllocationMethod>
{
    public override SettingsState Reduce(SettingsState state, SaveAllocationMethod action)
    {
        // The with-expression copies the state and changes only the selected method.
        return state with { SelectedReallocationMethod = action.AllocationMethod };
    }
}
