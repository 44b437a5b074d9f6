/*
 * Request to load missing cost basis warning transactions for one individual; every flag here
 * defaults to true, including InitialLoad, which lets the effect apply filters taken from the URL.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;

public record LoadMissingCostBasisWarningTransactionsActionRequest(
    [DependsOn(nameof(IndividualId))]
    Guid IndividualId) : LoadTransactionsActionRequestBase
{
    /// <summary>
    /// When true, the effect also dispatches a transaction type counts load, but only for a request
    /// covering page 1 alone.
    /// </summary>
    public bool LoadTransactionTypeCounts { get; init; } = true;
    public override bool? AssumedZeroBasis { get; init; } = true; // default to true.
    public override bool IncludeAssetBalances { get; init; } = true;
    public override bool IncludeInflowOutflowAssets { get; init; } = true;
    
    public override bool LoadGroupHeaders { get; init; } = true;

    public bool InitialLoad { get; init; } = true;
}
