/*
 * Decides which warnings apply to the cascaded transaction and renders one aside for each. It
 * reads Fluxor TransactionWarningsState for cost basis and historical price, and the transaction
 * itself for the merged flag. Asides always appear in the same order: cost basis, historical
 * price, merged. The wrapper lets clicks through to what lies beneath whenever no aside applies.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;

// Inside the namespace, so it wins over the Transaction components of the enclosing namespaces.
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

public class TransactionWarningsAside : TransactionWarningAsideBase
{
    [Inject]
    public IState<TransactionWarningsState> TransactionWarningsState { get; set; }

    /// <summary>
    /// The transaction counts as missing a historical price when its id is a key in that map.
    /// </summary>
    private bool MissingHistoricalPrice =>
        TransactionWarningsState.Value.MissingHistoricalPriceIds.ContainsKey(Transaction.Id);

    /// <summary>
    /// The cost basis warning is driven by membership in MinNegativeBalanceIds.
    /// </summary>
    private bool MissingCostBasis => TransactionWarningsState.Value.
        MinNegativeBalanceIds.Contains(Transaction.Id);

    private string WrapperClass => $"{WrapperPointerEvents} {LayoutClass}";

    private string LayoutClass
    {
        get
        {
            if (Mobile)
            {
                return WrapperCommonMobileClass;
            }

            // This desktop layout repeats WrapperCommonDesktopClass and adds w-22.
            return "flex justify-end h-8.5 absolute right-8 " +
                   "pr-7 lg:pr-2 w-22";
        }
    }

    private string WrapperPointerEvents
    {
        get
        {
            // With no aside to show, the absolute desktop wrapper ignores the pointer, so clicks
            // reach the row beneath it.
            if (!MissingCostBasis && !MissingHistoricalPrice && !Transaction.MergedTransaction)
            {
                return "pointer-events-none";
            }

            return "pointer-events-auto";
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClass);
        // Propagation is stopped only in mobile mode; on desktop, wrapper clicks still bubble up
        // to the row.
        __builder.AddEventStopPropagationAttribute(2, "onclick", Mobile);

        // The three checks are independent, so any combination of asides can appear together.
        if (MissingCostBasis)
        {
            __builder.OpenComponent<MissingCostBasisWarningAside>(3);
            __builder.AddComponentParameter(4, "Mobile", Mobile);
            __builder.CloseComponent();
        }

        if (MissingHistoricalPrice)
        {
            __builder.OpenComponent<MissingHistoricalPriceWarningAside>(5);
            __builder.AddComponentParameter(6, "Mobile", Mobile);
            __builder.CloseComponent();
        }

        if (Transaction.MergedTransaction)
        {
            // The merged aside also receives the Mobile flag, like the two warning asides.
            __builder.OpenComponent<MergedTransactionAside>(7);
            __builder.AddComponentParameter(8, "Mobile", Mobile);
            __builder.CloseComponent();
        }

        __builder.CloseElement();
    }
}
