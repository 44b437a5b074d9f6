/*
 * Fetches a report's total income value when a LoadReportRequestAction is dispatched. It then
 * dispatches LoadIncomeTotalValueAction with the amount converted by ToBigDecimal.
 * HandleRequestAsync makes the single service call. The explicit IEffect members filter for the
 * request action and turn ApiException, cancellation and HttpRequestException into an
 * ApiException, which goes to the error handler and then to OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using Fluxor;
using System.Net.Http;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadIncomeTotalValue;

public class LoadIncomeTotalValueEffect : IApiEffect<LoadReportRequestAction>
{
    private readonly IIndividualProvider _individualProvider;

    private readonly ReportServiceClient _client;

    /// <summary>
    /// Set only in the constructor and used only in the catch blocks of HandleAsync.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // The call needs the individual id, so the two awaits run in sequence.
        var result = await _client.GetTotalIncomeValueAsync(individualId, action.SelectedReportId);

        // The null-forgiving operator on result.Value only silences the compiler; it adds no
        // runtime check before ToBigDecimal.
        dispatcher.Dispatch(new LoadIncomeTotalValueAction()
        {
            SelectedReportId = action.SelectedReportId,
            IncomeTotal = result.Value!.ToBigDecimal()
        });
    }

    public LoadIncomeTotalValueEffect(IIndividualProvider individualProvider,
        ReportServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadReportRequestAction;
    
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadReportRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var willHandle = await _apiRequestErrorHandler.TryHandleError(ex);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(ex, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A TimeoutException as the inner exception marks an HttpClient timeout, which maps to
            // 408. Any other cancellation maps to 499.
            var isTimedOut = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, isTimedOut ? 408 : 499, ex);
            var willHandle = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiException, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Every HttpRequestException is reported as 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            var willHandle = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiException, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
    }
}
