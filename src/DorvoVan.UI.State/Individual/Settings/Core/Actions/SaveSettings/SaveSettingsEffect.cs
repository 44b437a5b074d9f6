/*
 * Saves the individual's settings form by splitting its fields between two services. Fiat currency
 * and time zone belong to the user service and are compared against individual state; country and
 * frozen report year belong to the report service and are compared against settings state. Only
 * the groups that differ are sent, concurrently, and each reloads its own slice of state after it
 * succeeds. Failures are routed through HandleAsync into OnError, which reports failure and
 * reloads both slices so the store matches the servers again.
 */
using Fluxor;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using EnumObject = DorvoVan.UI.API.Clients.Abstractions.EnumObject;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;
using SupportedFiat = DorvoVan.UI.API.Clients.UserService.SupportedFiat;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveSettings;

public class SaveSettingsEffect : IApiEffect<SaveSettingsActionRequest>
{
    private readonly IState<IndividualState> _individualState;
    private readonly IState<UserState> _userState;
    private readonly UserServiceClient _client;
    private readonly ReportServiceClient _reportServiceClient;
    private readonly IState<SettingsState> _settingsState;
    private readonly IState<OptionsState> _optionsState;
    private readonly IAdapter<Country, CountryEnumObject> _countryAdapter;
    private readonly IAdapter<IndividualSettings, API.Clients.UserService.Individual> _individualAdapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public SaveSettingsEffect(IState<IndividualState> individualState, IState<UserState> userState, UserServiceClient client, ReportServiceClient reportServiceClient, IState<SettingsState> settingsState, IState<OptionsState> optionsState, IAdapter<Country, CountryEnumObject> countryAdapter, IAdapter<IndividualSettings, API.Clients.UserService.Individual> individualAdapter, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualState = individualState;
        _userState = userState;
        _client = client;
        _reportServiceClient = reportServiceClient;
        _settingsState = settingsState;
        _optionsState = optionsState;
        _countryAdapter = countryAdapter;
        _individualAdapter = individualAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// True when either user-service field differs from individual state, e.g. request currency 2
    /// against stored 1.
    /// </summary>
    private bool UserServiceEndpointPropertyChanged(SaveSettingsActionRequest action)
    {
        return action.FiatCurrencyValue != _individualState.Value.FiatCurrency.Value ||
               action.TimeZoneValue != _individualState.Value.TimeZone.Value;
    }

    private bool ReportServiceEndpointPropertyChanged(SaveSettingsActionRequest action)
    {
        // FrozenReportYear compares as a nullable: null against null is unchanged, while null
        // against a year counts as a change.
        return action.CountryValue != _settingsState.Value.Country.Value ||
               action.FrozenReportYear != _settingsState.Value.FrozenReportYear;
    }

    public async Task HandleRequestAsync(SaveSettingsActionRequest action, IDispatcher dispatcher)
    {
        // Both saves are started before either is awaited, so they run concurrently.
        List<Task> tasks = [];

        if (UserServiceEndpointPropertyChanged(action))
        {
            tasks.Add(SaveUserServiceProperties(action.FiatCurrencyValue, action.TimeZoneValue, dispatcher));
        }

        if (ReportServiceEndpointPropertyChanged(action))
        {
            tasks.Add(SaveReportServiceProperties(action.CountryValue, action.FrozenReportYear, dispatcher));
        }

        // With nothing changed the list is empty and WhenAll completes at once, so the request
        // still reports success. If a save throws, awaiting WhenAll rethrows into HandleAsync's
        // catch blocks, though the other save may already have finished and dispatched its reload.
        await Task.WhenAll(tasks);

        // Success is signalled only after every started save has completed.
        dispatcher.Dispatch(new SaveSettingsAction());
        action.Result.TrySetResult(new ActionResult(true));
    }

    private async Task SaveUserServiceProperties(int fiatCurrencyValue, string timezoneValue, IDispatcher dispatcher)
    {
        // The int is cast to the enum without a range check, so any value is passed through
        // unchanged.
        var request = new EditIndividualCommand
        {
            HomeCurrency = (SupportedFiat?)fiatCurrencyValue,
            TimeZoneId = timezoneValue,
        };

        var individual = await _client.EditIndividualAsync(_individualState.Value.IndividualId, request);

        // The individual returned by the service, not the request values, is converted and loaded,
        // so state reflects what the server stored.
        dispatcher.Dispatch(new LoadIndividualAction
        {
            Individual = _individualAdapter.ToLocal(individual)
        });
    }

    private async Task SaveReportServiceProperties(int countryValue, int? frozenReportYear, IDispatcher dispatcher)
    {
        // A country value with no match in the options falls back to a default Country, so the
        // adapter always receives an instance.
        var selectedCountry = _optionsState.Value.Countries.FirstOrDefault(x => x.Value == countryValue) ?? new Country();
        
        await _reportServiceClient.EditIndividualReportConfigurationAsync(_individualState.Value.IndividualId, new UpdateUserReportSettingsCommand
        {
            Country = (API.Clients.ReportService.CountryEnumObject?)_countryAdapter.ToRemote(selectedCountry),
            FrozenReportYear = frozenReportYear
        });

        // Settings are reloaded from the report service rather than patched locally.
        dispatcher.Dispatch(new LoadSettingsActionRequest(_individualState.Value.IndividualId));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SaveSettingsActionRequest action, IDispatcher dispatcher)
    {
        // Both reloads are dispatched whichever save failed, since the other save may already have
        // gone through.
        dispatcher.BulkDispatch([
            new SaveSettingsRequestFailed(),
            new LoadSettingsActionRequest(_individualState.Value.IndividualId),
            new LoadIndividualRequestAction(_userState.Value.ClaimList)
        ]);

        // The result is completed with false rather than faulted, so awaiting callers get an
        // ordinary failed outcome.
        action.Result.TrySetResult(new ActionResult(false));

        return ValueTask.CompletedTask;
    }

    #region Effect Lifecycle Methods

    /// <summary>
    /// Every expected failure becomes an ApiException with a status code, goes to the shared error
    /// handler, then to OnError with the handler's verdict.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SaveSettingsActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await ((IApiEffect<SaveSettingsActionRequest>)this).OnError(ex, wasErrorCodeHandled, (SaveSettingsActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException e)
        {
            var isTimeoutException = e.InnerException is TimeoutException;
            // A cancellation wrapping a TimeoutException maps to 408; any other cancellation maps
            // to 499.
            var apiException = new ApiException(e.Message, isTimeoutException ? 408 : 499, e);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);

            await ((IApiEffect<SaveSettingsActionRequest>)this).OnError(apiException, wasErrorCodeHandled, (SaveSettingsActionRequest)action, dispatcher);
        }
        catch (HttpRequestException e)
        {
            // Transport failures without an HTTP response are reported as 500.
            var apiException = new ApiException(e.Message, 500, e);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<SaveSettingsActionRequest>)this).OnError(apiException, wasErrorCodeHandled, (SaveSettingsActionRequest)action, dispatcher);
        }
        catch (Exception e)
        {
            ((SaveSettingsActionRequest)action).Result?.TrySetException(e);
            // Unexpected exceptions fault the caller's task and are rethrown.
            throw;
        }
    }

    /// <summary>
    /// The effect reacts only to the request type, never to SaveSettingsAction.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => (action is SaveSettingsActionRequest);

    #endregion
}
