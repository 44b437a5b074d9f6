/*
 * Builds the display values for one transaction's summary row: a taxable flag looked up by
 * transaction id in the details state, an optional fee breakdown tooltip, and layout classes that
 * depend on ShowSummary and Transaction.Ignored.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionBreakdown;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionSummary.Base;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionSummary;

public partial class TransactionSummary : TransactionSummaryBase
{
    /// <summary>
    /// Null when the state holds no entry for this transaction id, so taxability reads as not yet
    /// known.
    /// </summary>
    private bool? Taxable => TransactionDetailsState.Value.Taxable.ContainsKey(Transaction.Id)
        ? TransactionDetailsState.Value.Taxable[Transaction.Id].Taxable
        : null;

    /// <summary>
    /// There is no tooltip when every record is a fee, and All is also true for an empty record
    /// list, so a transaction with no records gets none.
    /// </summary>
    private RenderFragment? BreakdownTooltip => Transaction.Records.All(r => r.IsFee()) ? null : (RenderFragment)(builder =>
    {
        builder.OpenComponent<FeeBreakdown>(0);
        builder.CloseComponent();
    });

    private string CapitalGainsSectionClasses => CapitalGainsSectionBasisClasses + " flex items-center justify-around";

    private string CapitalGainsSectionBasisClasses => ShowSummary ? "basis-full md:basis-1/2 border-r-0 md:border-r" : "basis-0 md:basis-1/2";

    /// <summary>
    /// Ignored transactions stay rendered but are hidden through the hidden class.
    /// </summary>
    private string SummaryContainerClasses => Transaction.Ignored ? "hidden" : "flex flex-col md:flex-row gap-y-4 md:gap-y-0 py-6 border-b border-gray-200 text-lg font-normal text-gray-950 cursor-default";

    private string SkeletonColumnClasses => "flex items-center gap-x-2 my-2.5";
}
