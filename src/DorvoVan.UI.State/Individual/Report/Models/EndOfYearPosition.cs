/*
 * Report summary detail for one asset's holding at a timestamp: the amount remaining, which may be
 * null, and its remaining cost basis.
 */
using DorvoVan.UI.State.Features.Individual.Report.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record EndOfYearPosition: IReportSummaryDetails
{
    public Guid Id { get; init; }
    public double? AmountRemaining { get; init; }
    public DateTimeOffset Timestamp { get; init; }
    public double RemainingCostBasis { get; init; }
    public string Asset { get; init; }
}
