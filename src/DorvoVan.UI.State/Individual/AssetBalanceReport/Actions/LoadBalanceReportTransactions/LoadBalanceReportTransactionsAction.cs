/*
 * Transactions-loaded action for the balance report; LoadBalanceReportEntries defaults to true, so
 * the completed effect goes on to request balance entries.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;

public record LoadBalanceReportTransactionsAction : LoadTransactionsActionBase
{
    public override bool LoadBalanceReportEntries { get; init; } = true;
}
