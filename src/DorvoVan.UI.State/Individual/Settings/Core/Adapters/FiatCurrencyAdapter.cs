/*
 * Maps report-service fiat currency entries to the local FiatCurrency model field by field and
 * back.
 */
using DorvoVan.UI.State.Abstractions;
using FiatCurrency = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.FiatCurrency;
using FiatCurrencyEnumObject = DorvoVan.UI.API.Clients.ReportService.SupportedFiatEnumObject;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class FiatCurrencyAdapter : IAdapter<FiatCurrency, FiatCurrencyEnumObject>
{
    public FiatCurrency ToLocal(FiatCurrencyEnumObject remote)
    {
        // A missing value returns an empty currency, discarding the remote name and description.
        if (!remote.Value.HasValue) return new();

        return new()
               {
                       Name = remote.DisplayName,
                       Value = remote.Value.Value,
                       Description = remote.Description
               };
    }

    public FiatCurrencyEnumObject ToRemote(FiatCurrency local)
    {
        // Value is passed back unchecked, so an empty local currency sends whatever default value
        // it holds.
        return new()
               {
                       Description = local.Description,
                       DisplayName = local.Name,
                       Value = local.Value
               };
    }
}
