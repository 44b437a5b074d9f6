/*
 * Report summary detail for one reconciliation tied to a ledger entry. It is a class, so equality
 * is by reference.
 */
using DorvoVan.UI.State.Features.Individual.Report.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public class MissingBasisReconciliation: IReportSummaryDetails
{
    public long Id { get; init; }
    public long LedgerEntryId { get; init; }
    /// <summary>
    /// AmountReconciled may be null, and so may Timestamp.
    /// </summary>
    public double? AmountReconciled { get; init; }
    public DateTimeOffset? Timestamp { get; init; }
    public double PotentialReportImpact { get; init; }
    public string AssetId { get; init; }
}
