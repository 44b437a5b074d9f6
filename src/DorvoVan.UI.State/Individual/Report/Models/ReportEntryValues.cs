using DorvoVan.UI.State.Features.Individual.Report.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

/// <summary>
/// One row of a report detail table, built from an outgoing entry; nullable Amount and CostBasis
/// let the table show a blank where no value exists rather than a zero that would read as a real
/// amount.
/// </summary>
public record ReportEntryValues : IReportSummaryDetails
{
    /// <summary>
    /// ID of the transaction or position associated with the CapitalGain
    /// </summary>
    public required long Id { get; init; }

    /// <summary>
    /// Ledger entry id of the transaction associated with the capital gain.
    /// </summary>
    public required long LedgerEntryId { get; init; }

    /// <summary>
    /// The amount associated with the transaction
    /// </summary>
    public required double? Amount { get; init; }

    /// <summary>
    /// Date of the transaction
    /// </summary>
    public required DateTimeOffset Timestamp { get; init; }

    /// <summary>
    /// Price on the date acquired.
    /// The "date acquired" can differ from the timestamp in that the position could've been
    /// a position that's overlapping from another year. In this case, the date acquired
    /// will reflect the initial date the position was acquired. Which is different from
    /// the transaction in wich it was moved for the desired time period
    /// </summary>
    public double PriceAtDateAcquired { get; init; }

    /// <summary>
    /// The FIAT dollar value of the position/transaction associated with the capital gain
    /// </summary>
    public required double FairMarketValue { get; init; }

    /// <summary>
    /// Cost basis of the sell
    /// </summary>
    public required double? CostBasis { get; init; }

    /// <summary>
    /// ID associated with the asset
    /// </summary>
    public required string AssetId { get; init; }
}
