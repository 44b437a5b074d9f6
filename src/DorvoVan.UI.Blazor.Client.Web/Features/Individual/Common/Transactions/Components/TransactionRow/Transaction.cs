/*
 * Builds CSS class strings for one transaction row. It combines grid column counts that depend on
 * the viewport with classes that depend on state from the base type, such as DisabledClass,
 * ShowPortfolioData and the missing cost basis and historical price flags. Each property is
 * recomputed on every read, so the layout follows the current viewport and transaction data.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;

public partial class Transaction : TransactionBase
{
    private string RowContentWrapperClass => "grid grid-cols-2 text-gray-950 " + RowContentModeClass;

    /// <summary>
    /// When the viewport is not matched, the null from LeftSectionWrapperViewportClass concatenates
    /// as empty, leaving only "grid" and the disabled class.
    /// </summary>
    private string LeftSectionWrapperClass => "grid " + LeftSectionWrapperViewportClass + " " + DisabledClass;

    private string LeftSectionWrapperViewportClass => Props.ViewportSize switch
    {
        ViewportSize.LG => "grid-cols-3",
        ViewportSize.SM => "grid-cols-2",
        ViewportSize.XS => "grid-cols-1",
        _ => null!,
    };

    private string RightSectionWrapperClass => "grid items-center " + RightSectionWrapperViewportClass;

    /// <summary>
    /// Unmatched viewports fall back to twelve columns, the same as LG.
    /// </summary>
    private string RightSectionWrapperViewportClass => Props.ViewportSize switch
    {
        ViewportSize.LG => "grid-cols-12",
        ViewportSize.SM => "grid-cols-9",
        ViewportSize.XS => "grid-cols-6",
        _ => "grid-cols-12",
    };

    private string RowContentSourceClass => "flex items-center justify-left md:ml-6 " + RowContentSourceViewportClass;

    private string RowContentIconClass => "col-span-1 " + DisabledClass;

    /// <summary>
    /// Only LG and SM set a span for the source; any other viewport adds no span class.
    /// </summary>
    private string RowContentSourceViewportClass => Props.ViewportSize switch
    {
        ViewportSize.LG => "col-span-5",
        ViewportSize.SM => "col-span-2",
        _ => null!
    };

    /// <summary>
    /// The destination narrows to five columns only when the row has debits or credits, portfolio
    /// data is shown, and at least one of these holds: cost basis missing, historical price
    /// missing, or the transaction is merged. For example, a row with a debit, MissingCostBasis and
    /// ShowPortfolioData gives col-span-5; the same row without ShowPortfolioData gives col-span-6.
    /// </summary>
    private string DestinationColSpan =>
        Transaction.Debits.IsEmpty && Transaction.Credits.IsEmpty
            ? "col-span-6"
            : (MissingCostBasis || MissingHistoricalPrice || Transaction.MergedTransaction) && ShowPortfolioData
                ? "col-span-5"
                : "col-span-6";

    private string RowContentDestinationClass => DestinationColSpan + " flex items-center";

    private string TransactionPortfolioValueClass => $"{TransactionPortfolioValueCommonClass} {TransactionPortfolioValuePositionClass} {TransactionPortfolioValueColorClass} {DisabledClass}";

    private static string TransactionPortfolioValueCommonClass => "text-sm font-medium whitespace-nowrap";
    /// <summary>
    /// Any debit or credit gives a small left margin. Otherwise the value is pushed right, and the
    /// right margin grows with the number of missing flags: none gives mr-3.5, one gives mr-8, both
    /// give mr-16.
    /// </summary>
    private string TransactionPortfolioValuePositionClass => !Transaction.Debits.IsEmpty || !Transaction.Credits.IsEmpty
        ? "ml-1.5"
        : !MissingHistoricalPrice && !MissingCostBasis
            ? "ml-auto mr-3.5"
            : !MissingHistoricalPrice || !MissingCostBasis
                ? "ml-auto mr-8"
                : "ml-auto mr-16";
}
