/*
 * Saves the country step of individual onboarding by updating the individual through two services
 * and then reloading it. The effect looks up the individual id and sends the home currency and
 * time zone to the user service. It then sends the country to the report service. Only after both
 * calls succeed does it dispatch LoadIndividualRequestAction with the user's claim list, so state
 * picks up the saved values. Transport failures are turned into ApiException and passed to the
 * shared error handler and then to the IApiEffect error callback.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;
using SupportedFiat = DorvoVan.UI.API.Clients.UserService.SupportedFiat;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SaveCountryStep;

/// <summary>
/// The selections arrive as integers. The effect casts the currency to the SupportedFiat enum and
/// wraps the country in a CountryEnumObject.
/// </summary>
public record SaveCountryStepAction
{
    public int SelectedCountry { get; init; }
    public int SelectedCurrency { get; init; }

    public string SelectedTimeZone { get; init; } = string.Empty; 

    public int CalculationMethod { get; init; }
}

public class SaveCountryStepEffect : IApiEffect<SaveCountryStepAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<UserState> _userState;
    private readonly UserServiceClient _client;
    private readonly ReportServiceClient _reportClient;
    private readonly IApiRequestErrorHandler _apiRequestErrorHandler;

    public SaveCountryStepEffect(IIndividualProvider individualProvider, IState<UserState> userState, UserServiceClient client, ReportServiceClient reportClient, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _userState = userState;
        _client = client;
        _reportClient = reportClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(SaveCountryStepAction action, IDispatcher dispatcher)
    {
        // The cast to SupportedFiat does not check that the integer is a defined enum value.
        var command = new EditIndividualCommand
        {
            HomeCurrency = (SupportedFiat)action.SelectedCurrency,
            TimeZoneId = action.SelectedTimeZone
        };

        // The same id is used for both calls, so both update the same individual.
        var individualId = await _individualProvider.GetIndividualId();
        await _client.EditIndividualAsync(individualId, command);

        var reportCommand = new UpdateUserReportSettingsCommand
        {
            Country = new CountryEnumObject { Value = action.SelectedCountry }
        };

        // This call is awaited after the user-service edit, so if that edit throws, the report
        // settings are never sent.
        await _reportClient.EditIndividualReportConfigurationAsync(individualId, reportCommand);

        // The reload is dispatched only when both edits succeeded.
        dispatcher.Dispatch(new LoadIndividualRequestAction(_userState.Value.ClaimList));
    }

    bool IEffect.ShouldReactToAction(object action) => action is SaveCountryStepAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SaveCountryStepAction)action, dispatcher);
        }
        catch (ApiException apiException)
        {
            await ReportErrorAsync(apiException, (SaveCountryStepAction)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A TaskCanceledException wrapping a TimeoutException becomes 408 and any other
            // cancellation becomes 499. An HttpRequestException below becomes 500.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(canceledException.Message, statusCode, canceledException), (SaveCountryStepAction)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            await ReportErrorAsync(new ApiException(requestException.Message, 500, requestException), (SaveCountryStepAction)action, dispatcher);
        }
    }

    /// <summary>
    /// Awaits the shared handler first so that its result can be passed on to OnError.
    /// </summary>
    private async Task ReportErrorAsync(ApiException ex, SaveCountryStepAction action, IDispatcher dispatcher)
    {
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
        await ((IApiEffect<SaveCountryStepAction>)this).OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }
}
