/*
 * Refreshes an individual's portfolio by asking the report and transactions services to resync
 * their projections, and tracks progress in PortfolioState. The request reducer marks loading and
 * starts the refresh icon spinning. The effect then resolves the individual, runs both syncs at
 * once and dispatches Succeeded, or Failed once an API error has been normalised and passed to the
 * shared handler. Succeeded only marks loading as done. The spin flag is cleared by
 * SetPortfolioProjectionStatusReducer when a Completed or Failed status arrives.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.RefreshPortfolioData;

public record RefreshPortfolioDataRequest;
public record RefreshPortfolioDataSucceeded;
public record RefreshPortfolioDataFailed;

public class RefreshPortfolioDataEffect : IApiEffect<RefreshPortfolioDataRequest>, IEffect
{
    private readonly ReportServiceClient _reportServiceClient;
    private readonly TransactionsServiceClient _transactionsServiceClient;
    private readonly IIndividualProvider _individualProvider;
    
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(RefreshPortfolioDataRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        
        var tasks = new List<Task>
        {
            _reportServiceClient.SyncProjectionsAsync(individualId),
            _transactionsServiceClient.SyncProjectionsAsync(individualId)
        };
        
        // Task.WhenAll waits for both syncs even when one throws, then rethrows a failure.
        // Succeeded is therefore dispatched only when both calls finished without error.
        await Task.WhenAll(tasks);

        dispatcher.Dispatch(new RefreshPortfolioDataSucceeded());
    }
    
    /// <summary>
    /// Dispatches Failed whatever wasErrorCodeHandled says; the shared error handler has already
    /// run before this is called.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, RefreshPortfolioDataRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new RefreshPortfolioDataFailed());
        return ValueTask.CompletedTask;
    }
    
    public RefreshPortfolioDataEffect(
        ReportServiceClient reportServiceClient,
        TransactionsServiceClient transactionsServiceClient,
        IIndividualProvider individualProvider,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _reportServiceClient = reportServiceClient;
        _transactionsServiceClient = transactionsServiceClient;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is RefreshPortfolioDataRequest;
    }

    /// <summary>
    /// HandleRequestAsync runs inside a try, and three failure kinds are turned into ApiException
    /// so the error handler and OnError see one type. Any other exception escapes this method.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((RefreshPortfolioDataRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (RefreshPortfolioDataRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancelled call is reported as status 408 when the cancellation wraps a
            // TimeoutException, and as 499 otherwise.
            var isTimeout = canceledException.InnerException is TimeoutException;
            var ex = new ApiException(canceledException.Message, isTimeout ? 408 : 499, canceledException);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (RefreshPortfolioDataRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // A transport failure has no HTTP status of its own, so it is reported as 500.
            var ex = new ApiException(requestException.Message, 500, requestException);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (RefreshPortfolioDataRequest)action, dispatcher);
        }
    }
}

public class RefreshPortfolioDataReducer : Reducer<PortfolioState, RefreshPortfolioDataRequest>
{
    public override PortfolioState Reduce(PortfolioState state, RefreshPortfolioDataRequest action)
    {
        // SpinRefreshButtonIcon stays true after Succeeded, because that reducer leaves it
        // unchanged.
        return state with { RefreshPortfolioLoadingValue = LoadingValue.Loading, SpinRefreshButtonIcon = true};
    }
}

public class RefreshPortfolioDataSucceededReducer : Reducer<PortfolioState, RefreshPortfolioDataSucceeded>
{
    public override PortfolioState Reduce(PortfolioState state, RefreshPortfolioDataSucceeded action)
    {
        return state with { RefreshPortfolioLoadingValue = LoadingValue.Loaded };
    }
}
