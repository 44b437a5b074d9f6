/*
 * Fetches the report service's settings options, converts each group from API types to local
 * models through its adapter, and dispatches them as one LoadSettingsOptionsAction for the options
 * reducer. Countries are joined with their per-country default settings before dispatch.
 * HandleAsync is the entry point Fluxor calls. It runs HandleRequestAsync and turns API,
 * cancellation and HTTP failures into an ApiException, which goes to the shared error handler and
 * then to OnError.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Collections.Immutable;
using API = DorvoVan.UI.API.Clients;
using TimeZone = DorvoVan.UI.API.Clients.ReportService.TimeZone;
using CalculationMethod = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.CalculationMethod;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Actions.LoadSettingsOptions;

/// <summary>
/// Each adapter's ToLocal maps one API item to its local model type.
/// </summary>
public class LoadSettingsOptionsEffect(IAdapter<CalculationMethod, CalculationMethodEnumObject> calculationMethodAdapter, IAdapter<Country, CountryEnumObject> countryAdapter, IAdapter<DefaultSetting, DefaultCountrySettings> defaultCountrySettingsAdapter, IAdapter<FiatCurrency, SupportedFiatEnumObject> fiatAdapter, IAdapter<Core.Models.TimeZone, TimeZone> timeZoneAdapter, IAdapter<ReallocationMethod, SafeHarborGlobalAllocationOptionEnumObject> reallocationMethodAdapter, ReportServiceClient client, API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<LoadSettingsOptionsRequestAction>
{
    private readonly IAdapter<CalculationMethod, CalculationMethodEnumObject> _calculationMethodAdapter = calculationMethodAdapter;
    private readonly IAdapter<Country, CountryEnumObject> _countryAdapter = countryAdapter;
    private readonly IAdapter<DefaultSetting, DefaultCountrySettings> _defaultCountrySettingsAdapter = defaultCountrySettingsAdapter;
    private readonly IAdapter<FiatCurrency, SupportedFiatEnumObject> _fiatAdapter = fiatAdapter;
    private readonly IAdapter<Core.Models.TimeZone, TimeZone> _timeZoneAdapter = timeZoneAdapter;
    private readonly IAdapter<ReallocationMethod, SafeHarborGlobalAllocationOptionEnumObject> _reallocationMethodAdapter = reallocationMethodAdapter;
    private readonly ReportServiceClient _client = client;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadSettingsOptionsRequestAction action, IDispatcher dispatcher)
    {
        // A single request supplies every option group, so a failure here skips all dispatch and
        // lands in HandleAsync's catch blocks.
        var settingsOptions = await _client.GetSettingOptionsResponseAsync();

        // The sorted set orders and drops duplicates by the default comparer of the local Country
        // type, so that comparer decides the final order.
        var countries = settingsOptions
            .Countries
            .OrderByDescending(o => o.Value > 0)
            .Select(_countryAdapter.ToLocal)
            .ToImmutableSortedSet();

        // Keyed by CountryId for the lookup below; ToDictionary throws if two default settings
        // share a CountryId.
        var defaultSettingsByCountryId = settingsOptions
            .DefaultCountrySettings
            .Select(_defaultCountrySettingsAdapter.ToLocal)
            .ToDictionary(o => o.CountryId, o => o);

        // Records are immutable, so each country is copied with its DefaultSetting, and the set is
        // rebuilt. A country with no entry gets the default value through GetValueOrDefault.
        var localCountries = countries
            .Select(o => o with { DefaultSetting = defaultSettingsByCountryId.GetValueOrDefault(o.Value) })
            .ToImmutableSortedSet();

        var calculationMethods = settingsOptions
            .CalculationMethods
            .Select(_calculationMethodAdapter.ToLocal)
            .ToImmutableSortedSet();

        var fiatCurrencies = settingsOptions
            .FiatCurrencies
            .Select(_fiatAdapter.ToLocal)
            .ToImmutableSortedSet();

        var timeZones = settingsOptions
            .TimeZones
            .Select(_timeZoneAdapter.ToLocal)
            .ToImmutableSortedSet();

        // Unlike the other groups, options whose Value is zero or negative are excluded; for
        // example Values 0, 1 and 2 keep only 1 and 2.
        var allocationMethods = settingsOptions
            .SafeHarborGlobalAllocationOptions
            .Where(o => o.Value > 0)
            .Select(_reallocationMethodAdapter.ToLocal)
            .ToImmutableSortedSet();

        var loadSettingsOptionsAction = new LoadSettingsOptionsAction
        {
            Countries = localCountries,
            CalculationMethods = calculationMethods,
            FiatCurrencies = fiatCurrencies,
            TimeZones = timeZones,
            AllocationMethods = allocationMethods,
        };

        // LoadSettingsOptionsReducer copies these sets into the state and marks it Loaded.
        dispatcher.Dispatch(loadSettingsOptionsAction);
    }

    /// <summary>
    /// Only LoadSettingsOptionsRequestAction triggers this effect, which makes the casts in
    /// HandleAsync valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadSettingsOptionsRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync(
                (LoadSettingsOptionsRequestAction)action,
                dispatcher);
        }
        catch (API.Clients.Exceptions.ApiException apiException)
        {
            // The result of TryHandleError tells OnError whether the shared handler already dealt
            // with the failure.
            var errorHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadSettingsOptionsRequestAction>)this).OnError(apiException, errorHandled, (LoadSettingsOptionsRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException taskCanceledException)
        {
            // A cancellation whose inner exception is a TimeoutException maps to status 408. Any
            // other cancellation, such as one with no inner exception, maps to 499.
            var isTimeoutException = taskCanceledException.InnerException is TimeoutException;
            var apiException = new API.Clients.Exceptions.ApiException(taskCanceledException.Message, isTimeoutException ? 408 : 499, taskCanceledException);

            var errorHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadSettingsOptionsRequestAction>)this).OnError(apiException, errorHandled, (LoadSettingsOptionsRequestAction)action, dispatcher);
        }
        catch (HttpRequestException httpRequestException)
        {
            // Transport failures carry no HTTP status, so they are reported as 500 and follow the
            // same error path.
            var apiException = new API.Clients.Exceptions.ApiException(httpRequestException.Message, 500, httpRequestException);

            var errorHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadSettingsOptionsRequestAction>)this).OnError(apiException, errorHandled, (LoadSettingsOptionsRequestAction)action, dispatcher);
        }
    }
}
