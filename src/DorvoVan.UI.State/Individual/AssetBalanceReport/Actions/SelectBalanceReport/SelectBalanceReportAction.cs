/*
 * Carries the asset id, an optional account id, and optional transaction filters and sort
 * direction for choosing a balance report.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;

public record SelectBalanceReportAction(string AssetId, Guid? AccountId = null)
{
    public TransactionFilters? TransactionFilters { get; init; }
    public SortDirection?      SortDirection      { get; init; }
}
