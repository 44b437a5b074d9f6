/*
 * Converts a report service holdings entry into the UI's AssetHoldingsEntry, in one direction
 * only; ToRemote throws NotSupportedException.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using ReportService = DorvoVan.UI.API.Clients.ReportService;
using static DorvoVan.UI.Common.Extensions.StringExtensions;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Adapters;

public class AssetHoldingsEntryAdapter : IAdapter<AssetHoldingsEntry, ReportService.AssetHoldingsEntry>
{
    public AssetHoldingsEntry ToLocal(ReportService.AssetHoldingsEntry remote)
    {
        return new AssetHoldingsEntry
        {
            AssetId = remote.AssetId,
            Allocation = remote.Allocation.ToDouble(),
            Amount = remote.Amount.ToDouble(),
            CostBasis = remote.CostBasis.ToDouble(),
            LatestPrice = remote.LatestPrice.ToDouble(),
            MarketValue = remote.MarketValue.ToDouble(),
            UnrealizedReturn = remote.UnrealizedReturn.ToDouble(),
            CurrentAssetPoolAmount = remote.AssetPoolAmount.ToDouble(),
            PlatformAccountId = remote.PlatformAccountId,
            Currency = (DorvoVan.Common.SupportedFiat)remote.Currency,
            Warnings = remote.Warnings
        };
    }

    public ReportService.AssetHoldingsEntry ToRemote(AssetHoldingsEntry local)
    {
        throw new NotSupportedException();
    }
}
