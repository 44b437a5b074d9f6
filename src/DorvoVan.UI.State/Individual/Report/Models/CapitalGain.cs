/*
 * Immutable record, set only through init accessors, holding one capital-gain row of a report
 * summary tied to a ledger entry by id; both dates are nullable, so a row may lack either.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record CapitalGain : Abstractions.IReportSummaryDetails
{
    public long Id { get; init; }
    public long LedgerEntryId { get; init; }


    /// <summary>
    /// LedgerEntry.Received or LedgerEntry.Sent value.
    /// </summary>
    public double Amount { get; init; }

    public DateTimeOffset? DateAcquired { get; init; }
    public DateTimeOffset? DateSold { get; init; }
    public double CostBasis { get; init; }
    public double Proceeds { get; init; }
    public double GainLoss { get; init; }

    public string AssetId { get; init; }
}
