/*
 * Fetches the safe harbor configuration for the current individual from ReportServiceClient and
 * dispatches GetReallocationSetting with the configured option and the enabled flag. On an
 * ApiException, OnError dispatches the data-free GetReallocationSettingRequestFailed instead.
 * Unlike the edit and export effects, this one reads the individual id synchronously from
 * IndividualState rather than through IIndividualProvider.
 */
using System.Threading.Tasks;

using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.GetReallocationSetting;

public class GetReallocationSettingEffect : IApiEffect<GetReallocationSettingRequest>
{
    private readonly IState<IndividualState> _individualState;
    private readonly ReportServiceClient _reportServiceClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public GetReallocationSettingEffect(
        IState<IndividualState> individualState,
        ReportServiceClient reportServiceClient,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualState = individualState;
        _reportServiceClient = reportServiceClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(GetReallocationSettingRequest action, IDispatcher dispatcher)
    {
        // The id is read from state at call time. When Option.Value is null, the dispatched option
        // falls back to ReallocationMethod.OptOutValue, and Enabled is passed as the second
        // argument.
        var safeHarborConfig = await _reportServiceClient.GetSafeHarborConfigurationAsync(_individualState.Value.IndividualId);

        // Dispatch the GetReallocationSetting action with the current value
        dispatcher.Dispatch(new GetReallocationSetting(
            safeHarborConfig.Option.Value ?? ReallocationMethod.OptOutValue,
            safeHarborConfig.Enabled));
    }

    /// <summary>
    /// Only signals failure. The failure action carries no data, so it cannot change the stored
    /// reallocation values itself.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, GetReallocationSettingRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new GetReallocationSettingRequestFailed());

        return ValueTask.CompletedTask;
    }
}
