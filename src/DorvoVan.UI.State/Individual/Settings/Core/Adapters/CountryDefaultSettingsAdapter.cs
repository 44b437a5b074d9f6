/*
 * Builds a country's default report settings from the report-service response, using the injected
 * calculation-method and fiat adapters for the nested values; conversion runs one way only.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using System.Collections.Immutable;
using DefaultSettingRemote = DorvoVan.UI.API.Clients.ReportService.DefaultCountrySettings;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class CountryDefaultSettingsAdapter
        : IAdapter<Models.DefaultSetting, DefaultSettingRemote>
{
    private readonly IAdapter<Models.CalculationMethod, API.Clients.ReportService.CalculationMethodEnumObject>
            _calculationMethodAdapter;

    private readonly IAdapter<Models.FiatCurrency, API.Clients.ReportService.SupportedFiatEnumObject>
            _fiatAdapter;

    public CountryDefaultSettingsAdapter(
            IAdapter<Models.CalculationMethod, API.Clients.ReportService.CalculationMethodEnumObject>
                    calculationMethodAdapter,
            IAdapter<Models.FiatCurrency, API.Clients.ReportService.SupportedFiatEnumObject>
                    fiatAdapter)
    {
        _calculationMethodAdapter = calculationMethodAdapter;
        _fiatAdapter = fiatAdapter;
    }

    public DefaultSetting ToLocal(DefaultSettingRemote remote)
    {
        // Without a country value the whole result is an empty DefaultSetting, even if currency or
        // methods are present.
        if (!remote.Country.Value.HasValue) return new();

        // Missing fiat or method values give null instead of calling the adapters; AllowedValues
        // is converted item by item into an immutable set sorted by CalculationMethod's default
        // comparer, which keeps one of any items that compare equal.
        return new()
               {
                       CountryId = remote.Country.Value.Value,
                       FiatCurrency = remote.FiatCurrency.Value.HasValue
                                              ? _fiatAdapter.ToLocal(remote.FiatCurrency)
                                              : null,
                       CalculationMethod = remote.CalculationMethod.Value.HasValue
                                                   ? _calculationMethodAdapter.ToLocal(
                                                           remote.CalculationMethod
                                                   )
                                                   : null,
                       AllowedValues = remote.AllowedCalculationMethods.Select(
                                                     o => _calculationMethodAdapter.ToLocal(o)
                                             )
                                             .ToImmutableSortedSet()
               };
    }

    public DefaultSettingRemote ToRemote(Models.DefaultSetting local)
    {
        // ToRemote throws NotSupportedException on every call, so a DefaultSetting is never sent
        // back.
        throw new NotSupportedException();
    }
}
