/*
 * Request that starts loading balance report transactions. Portfolio data is always skipped and
 * inflow/outflow assets are always included, while asset balances, balance report entries and
 * group headers are requested by default but can be turned off at init.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;

public record LoadBalanceReportTransactionsActionRequest : LoadTransactionsActionRequestBase
{
    public override bool LoadPortfolioData => false;

    public override bool IncludeAssetBalances { get; init; } = true;

    public override bool IncludeInflowOutflowAssets => true;

    public override bool LoadBalanceReportEntries { get; init; } = true;

    public override bool LoadGroupHeaders { get; init; } = true;
}
