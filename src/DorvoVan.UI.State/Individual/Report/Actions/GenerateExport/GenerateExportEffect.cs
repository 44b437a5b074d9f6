/*
 * Asks the report service to generate an export of a report for the current individual, converts
 * the returned status to the local model and dispatches it to the report state. A caller that put
 * a TaskCompletionSource on the request gets the status back when the call ends. On handled errors
 * it gets Failed plus the error-handler flag, and on unexpected errors it gets the exception
 * itself. HandleAsync wraps HandleRequestAsync and turns cancellation and HTTP failures into an
 * ApiException before calling the shared handler and OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using ApiExportStatusResult = DorvoVan.UI.API.Clients.ReportService.ExportStatusResult;
using CommonExportType = DorvoVan.Common.ExportType;
using ExportStatus = DorvoVan.UI.State.Features.Individual.Report.Enums.ExportStatus;
using ExportStatusResult = DorvoVan.UI.State.Features.Individual.Report.Models.ExportStatusResult;
using ExportType = DorvoVan.UI.API.Clients.ReportService.ExportType;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.GenerateExport;

public class GenerateExportEffect : IApiEffect<GenerateExportActionRequest>, IEffect
{
	private readonly ReportServiceClient _reportService;
	private readonly IIndividualProvider _individualProvider;
	private readonly IAdapter<ExportStatusResult, ApiExportStatusResult>
		_adapter;
	private IApiRequestErrorHandler _apiRequestErrorHandler;

	public GenerateExportEffect(ReportServiceClient reportService,
		IIndividualProvider individualProvider,
		IAdapter<ExportStatusResult, ApiExportStatusResult> adapter,
		IApiRequestErrorHandler apiRequestErrorHandler)
	{
		_reportService = reportService;
		_individualProvider = individualProvider;
		_adapter = adapter;
		_apiRequestErrorHandler = apiRequestErrorHandler;
	}

	public async Task HandleRequestAsync(GenerateExportActionRequest action,
		IDispatcher dispatcher)
	{
		ReportDownloadOption request = action.ReportDownloadOption;
		CommonExportType exportType = request.ExportType;

		// A consolidated export is requested only when the download option allows it; otherwise
		// the Sell option is sent.
		ConsolidateOption consolidationOption = request.CanConsolidate
			? ConsolidateOption.Consolidate
			: ConsolidateOption.Sell;

		var individualId = await _individualProvider.GetIndividualId();
		var exportStatusResult = (await _reportService.GenerateExportAsync(individualId,
		    action.ReportId,
		    ConvertToReportServiceExportTypeEnum(exportType),
		    consolidationOption,
		    action.ExportOptionValue.HasValue
			    ? (ExportTypeOption)action.ExportOptionValue.Value
			    : null));

		// The adapter converts the service result into the local ExportStatusResult that
		// GenerateExportReducer stores.
		ExportStatusResult result = _adapter.ToLocal(exportStatusResult);

		dispatcher.Dispatch(new GenerateExportAction
		{
			ExportStatusResult = result,
			ReportId = action.ReportId
		});

		// TrySetResult is used because Result may be absent or already completed; false means no
		// error handling took place.
		action.Result?.TrySetResult((result.Status, false));
	}

	public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled,
		GenerateExportActionRequest action, IDispatcher dispatcher)
	{
		// On errors the caller's task completes with Failed instead of throwing, and it passes on
		// whether TryHandleError already dealt with the status code.
		action.Result?.TrySetResult((ExportStatus.Failed, wasErrorCodeHandled));

		return ValueTask.CompletedTask;
	}

	/// <summary>
	/// Maps between the two ExportType enums by member name, so a member named X in the common enum
	/// becomes the client member named X whatever their numeric values. If the client enum has no
	/// member with that name, TryParse fails and the enum's default value is returned.
	/// </summary>
	private static ExportType ConvertToReportServiceExportTypeEnum(
		CommonExportType commonExportType)
	{
		Enum.TryParse(Enum.GetName(typeof(CommonExportType), commonExportType),
			out ExportType exportType);

		return exportType;
	}

	bool IEffect.ShouldReactToAction(object action)
	{
		return action is GenerateExportActionRequest;
	}

	async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
	{
		try
		{
			await HandleRequestAsync((GenerateExportActionRequest)action, dispatcher);
		}
		catch (ApiException ex)
		{
			bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
			await OnError(ex, wasErrorCodeHandled, (GenerateExportActionRequest)action, dispatcher);
		}
		catch (TaskCanceledException canceledException)
		{
			bool isTimeout = canceledException.InnerException is TimeoutException;
			// 408 for a timeout and 499 for any other cancellation, the same mapping the email
			// download effect uses.
			var ex = new ApiException(canceledException.Message, isTimeout ? 408 : 499,
				canceledException);
			bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
			await OnError(ex, wasErrorCodeHandled, (GenerateExportActionRequest)action, dispatcher);
		}
		catch (HttpRequestException requestException)
		{
			var ex = new ApiException(requestException.Message, 500, requestException);
			bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
			await OnError(ex, wasErrorCodeHandled, (GenerateExportActionRequest)action, dispatcher);
		}
		catch (Exception exception)
		{
			((GenerateExportActionRequest)action).Result?.TrySetException(exception);
			// Any other exception first faults the caller's task, so an awaiting caller does not
			// wait forever, and is then rethrown to Fluxor.
			throw;
		}
	}
}
