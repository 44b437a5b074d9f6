using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Report.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

/// <summary>
/// Per-asset summary of holdings currently under water. UnrealizedLosses is kept positive, so a
/// sort by size lists the largest loss first; HomeCurrency names the fiat for every dollar value
/// here.
/// </summary>
public record TaxLossHarvesting : IReportSummaryDetails
{
    /// <summary>
    /// Asset in question
    /// </summary>
    public required string AssetId { get; init; }

    /// <summary>
    /// Amount of holdings of AssetID as of the current date
    /// </summary>
    public required double CurrentHoldings { get; init; }

    /// <summary>
    /// Cost to acquire the hold.
    /// </summary>
    public required double CostBasis { get; init; }

    /// <summary>
    /// Dollar value of the holdings (CurrentHoldings * CurrentMarketPrice)
    /// </summary>
    public required double CurrentMarketValue { get; init; }

    /// <summary>
    /// Dollar value of AssetID as of the current date
    /// </summary>
    public required double CurrentMarketPrice { get; init; }

    /// <summary>
    /// Difference between CostBasis and CurrentMarketValue (positive number)
    /// </summary>
    public required double UnrealizedLosses { get; init; }

    /// <summary>
    /// Ticker symbol of the asset
    /// </summary>
    public required string TickerSymbol { get; init; }

    /// <summary>
    /// Fiat currency
    /// </summary>
    public required SupportedFiat HomeCurrency { get; init; }
}
