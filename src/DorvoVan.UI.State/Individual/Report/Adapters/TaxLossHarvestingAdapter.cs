using System;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class
    TaxLossHarvestingAdapter : IAdapter<TaxLossHarvesting,
    API.Clients.ReportService.AssetLossHarvesting>
{
    public TaxLossHarvesting ToLocal(API.Clients.ReportService.AssetLossHarvesting remote)
    {
        // CurrentBalance feeds CurrentHoldings and CurrentCostBasis feeds CostBasis. HomeCurrency
        // is cast by underlying value into the user-service SupportedFiat enum, so both enums must
        // keep matching numeric values.
        return new TaxLossHarvesting
        {
            AssetId = remote.AssetId,
            CostBasis = remote.CurrentCostBasis.ToDouble(),
            UnrealizedLosses = remote.UnrealizedLosses.ToDouble(),
            CurrentMarketValue = remote.CurrentMarketValue.ToDouble(),
            CurrentMarketPrice = remote.CurrentMarketPrice.ToDouble(),
            CurrentHoldings = remote.CurrentBalance.ToDouble(),
            TickerSymbol = remote.TickerSymbol,
            HomeCurrency = (API.Clients.UserService.SupportedFiat)remote.HomeCurrency
        };
    }

    public API.Clients.ReportService.AssetLossHarvesting ToRemote(TaxLossHarvesting local)
    {
        throw new NotImplementedException();
    }
}
