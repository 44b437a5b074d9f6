/*
 * Deletes one year's report overrides for the current individual through the report service and,
 * on success, dispatches an action carrying that year. HandleAsync runs the request and converts
 * timeouts, cancellations and HTTP failures into ApiException. It lets the shared error handler
 * try the status code and then calls OnError, which dispatches the failed action whether or not
 * the code was handled.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteReportOverrides;

public class DeleteReportOverridesEffect(
    IIndividualProvider individualProvider,
    ReportServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<DeleteReportOverridesRequestAction>
{
    private readonly IIndividualProvider _individualProvider = individualProvider;
    private readonly ReportServiceClient _client = client;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(DeleteReportOverridesRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // Any exception here skips the success dispatch and lands in HandleAsync's catch blocks.
        await _client.DeleteYearlyUserReportOverridesAsync(individualId, action.Year);

        dispatcher.Dispatch(new DeleteReportOverridesAction(action.Year));
    }

    /// <summary>
    /// Ignores ex and wasErrorCodeHandled, so every failure dispatches the same payload-free failed
    /// action.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteReportOverridesRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new DeleteReportOverridesRequestFailedAction());
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is DeleteReportOverridesRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (DeleteReportOverridesRequestAction)action;
        ApiException error;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            error = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A TaskCanceledException wrapping a TimeoutException becomes 408, and other
            // cancellations become 499.
            error = new ApiException(ex.Message, ex.InnerException is TimeoutException ? 408 : 499, ex);
        }
        catch (HttpRequestException ex)
        {
            // HTTP transport failures carry no status here, so they are reported as 500.
            error = new ApiException(ex.Message, 500, ex);
        }

        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(error, false);
        await ((IApiEffect<DeleteReportOverridesRequestAction>)this).OnError(error, wasErrorCodeHandled, request, dispatcher);
    }
}
