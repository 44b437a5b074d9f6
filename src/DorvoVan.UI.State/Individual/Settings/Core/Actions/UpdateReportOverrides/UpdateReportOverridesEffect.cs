/*
 * Saves an individual's report overrides to the report service and then mirrors the saved model
 * into the settings store. The request's calculation method is resolved against the loaded options
 * and converted to the remote enum object before the server call. A yearly model whose values
 * equal the defaults is deleted on the server rather than stored. UpdateReportOverridesAction is
 * dispatched only after the server call returns. API, cancellation and HTTP failures pass through
 * the shared error handler and complete Result with false; any other exception faults Result and
 * is rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using CalculationMethod = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.CalculationMethod;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.UpdateReportOverrides;

public class UpdateReportOverridesEffect : IApiEffect<UpdateReportOverridesActionRequest>, IEffect
{
    private readonly IAdapter<CalculationMethod, CalculationMethodEnumObject> _calculationMethodAdapter;
    private readonly IState<OptionsState> _optionsState;
    private readonly IState<SettingsState> _settingsState;
    private readonly ReportServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public UpdateReportOverridesEffect(
        IAdapter<CalculationMethod, CalculationMethodEnumObject> calculationMethodAdapter,
        IState<OptionsState> optionsState,
        IState<SettingsState> settingsState,
        ReportServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _calculationMethodAdapter = calculationMethodAdapter;
        _optionsState = optionsState;
        _settingsState = settingsState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(UpdateReportOverridesActionRequest action, IDispatcher dispatcher)
    {
        // Options are matched by Value, not by reference. When no option matches, for example
        // while options are still empty, a new CalculationMethod is adapted instead, so the
        // adapter never receives null.
        var calculationMethodOption = _optionsState.Value.CalculationMethods
            .FirstOrDefault(x => x.Value == action.ReportOverridesModel.CalculationMethod.Value) ?? new CalculationMethod();

        var calculationMethodEnumObject = _calculationMethodAdapter.ToRemote(calculationMethodOption);

        var updateUserReportOverridesCommand = new UpdateUserReportOverridesCommand
        {
            Year = action.Year,
            CalculationMethod = calculationMethodEnumObject,
            IndividualId = action.IndividualId,
            AreAirdropsTaxable = action.ReportOverridesModel.AreAirdropsTaxable,
            AreForksTaxable = action.ReportOverridesModel.AreForksTaxable,
            AreGiftsTaxable = action.ReportOverridesModel.AreGiftsTaxable,
            IsMiningIncomeTaxable = action.ReportOverridesModel.IsMiningIncomeTaxable,
            IsBridgeTaxable = action.ReportOverridesModel.IsBridgeTaxable
        };

        // Year is cleared on the copy before the record comparison so only the override values are
        // compared; a year that matches the defaults has its server-side override deleted, while a
        // null Year always goes through the update call.
        if (action.Year.HasValue && _settingsState.Value.DefaultReportOverrides == action.ReportOverridesModel with { Year = null })
            await _client.DeleteYearlyUserReportOverridesAsync(action.IndividualId, action.Year.Value);
        else
            await _client.UpdateUserReportOverridesAsync(action.IndividualId, updateUserReportOverridesCommand);

        // Reached only when the server call did not throw, so a failed save leaves the store
        // unchanged.
        dispatcher.Dispatch(new UpdateReportOverridesAction(action.ReportOverridesModel, action.Year));

        // TrySetResult is used so a Result that is already complete does not raise an exception
        // here.
        action.Result?.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled,
        UpdateReportOverridesActionRequest action,
        IDispatcher dispatcher)
    {
        // Result becomes false whether or not the error handler reported the error as handled.
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Implemented explicitly, so Fluxor hands this effect only UpdateReportOverridesActionRequest
    /// instances and the cast in HandleAsync holds.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is UpdateReportOverridesActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (UpdateReportOverridesActionRequest)action;

        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasHandled, request, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // Cancellation becomes an ApiException: an inner TimeoutException maps to 408, any
            // other cancellation to 499, so the error handler sees one exception type.
            var apiException = new ApiException(ex.Message, ex.InnerException is TimeoutException ? 408 : 499, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasHandled, request, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures have no status code, so they are reported as 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasHandled, request, dispatcher);
        }
        catch (Exception ex)
        {
            // Unexpected exceptions fault Result so an awaiting caller sees them, then are
            // rethrown to Fluxor.
            request.Result?.TrySetException(ex);
            throw;
        }
    }
}
