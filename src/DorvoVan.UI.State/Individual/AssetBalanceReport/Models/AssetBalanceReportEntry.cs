/*
 * Pairs a transaction id with the running balance calculated for it.
 */
namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;

public record AssetBalanceReportEntry
{
    public long   TransactionId     { get; init; }
    public double CalculatedBalance { get; init; }
}
