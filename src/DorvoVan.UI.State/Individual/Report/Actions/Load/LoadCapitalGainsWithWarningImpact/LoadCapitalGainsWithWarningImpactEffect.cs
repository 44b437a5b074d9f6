/*
 * Reacts to each LoadReportRequestAction by fetching capital gains and warning impact totals for
 * the current individual's selected report. It then dispatches them, converted to BigDecimal, in a
 * LoadCapitalGainsWithWarningImpactAction. IEffect.HandleAsync maps API, cancellation and HTTP
 * failures to ApiException and gives them to the shared error handler, then to the interface's
 * OnError. Any other exception propagates out of the effect.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.Common.Extensions;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadCapitalGainsWithWarningImpact;

public class LoadCapitalGainsWithWarningImpactEffect : IApiEffect<LoadReportRequestAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly ReportServiceClient _client;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadCapitalGainsWithWarningImpactEffect(
        IIndividualProvider individualProvider,
        ReportServiceClient client,
        API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Only SelectedReportId is read from the load request.
    /// </summary>
    public async Task HandleRequestAsync(LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var userId = await _individualProvider.GetIndividualId();
        var result = await _client.GetCapitalGainsWithWarningImpactAsync(userId, action.SelectedReportId);
        // The action is dispatched even when the report is not yet in state; the reducer then
        // drops the totals.
        dispatcher.Dispatch(new LoadCapitalGainsWithWarningImpactAction
        {
            SelectedReportId = action.SelectedReportId,
            CapitalGainsTotal = result.CapitalGainsTotal.ToBigDecimal(),
            PotentialReportImpactTotal = result.PotentialReportImpactTotal.ToBigDecimal(),
        });
    }

    /// <summary>
    /// Only load requests pass this check, which keeps the cast in HandleAsync valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadReportRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadReportRequestAction)action;
        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException exception)
        {
            await ReportErrorAsync(exception, request, dispatcher);
        }
        catch (TaskCanceledException exception)
        {
            // Timeouts map to 408 and other cancellations to 499.
            var statusCode = exception.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(exception.Message, statusCode, exception), request, dispatcher);
        }
        catch (HttpRequestException exception)
        {
            // HTTP request failures are reported with status 500.
            await ReportErrorAsync(new ApiException(exception.Message, 500, exception), request, dispatcher);
        }
    }

    /// <summary>
    /// The shared handler sees the error first. OnError is then called through the interface,
    /// because this class declares no OnError of its own.
    /// </summary>
    private async Task ReportErrorAsync(ApiException exception, LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(exception, false);
        await ((IApiEffect<LoadReportRequestAction>)this).OnError(exception, wasErrorCodeHandled, action, dispatcher);
    }
}
