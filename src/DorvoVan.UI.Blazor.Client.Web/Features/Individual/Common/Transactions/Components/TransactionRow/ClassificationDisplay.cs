/*
 * Works out how a transaction's classification cell is shown, using the inherited Props and
 * Transaction: the tooltip text and whether it is enabled, where the tooltip sits, and the icon's
 * size and CSS classes for the current display mode. Every member is a read-only expression
 * property, so it is worked out again each time the markup reads it.
 */
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using static DorvoVan.TransactionModel.Classifications;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


public partial class ClassificationDisplay : ClassificationDisplayBase
{
    private VirtualScrollDisplayMode DisplayMode => Props.DisplayMode;

    private ViewportSize ViewportSize => Props.ViewportSize;

    /// <summary>
    /// The tooltip stays off when no label applies, and also for ignored transactions even when a
    /// label exists.
    /// </summary>
    private bool TooltipDisabled => string.IsNullOrEmpty(TooltipText) || Transaction.Ignored;

    private Placement TooltipPlacement => ViewportSize switch
    {
        ViewportSize.LG => Placement.TopEnd,
        _ => Placement.Top,
    };
    
    /// <summary>
    /// Only Unknown, Withdrawal and Deposit get a label. For example, Deposit gives "Unclassified
    /// deposits are treated as non-taxable Self-Wallet Transfers." Any other classification gives
    /// null, which also disables the tooltip.
    /// </summary>
    private string? TooltipText => DisplayClassification.Value switch
    {
        var value when value == Unknown.Value => "Uncategorized Transactions",
        var value when value == Withdrawal.Value => "Unclassified withdrawals",
        var value when value == Deposit.Value => "Unclassified deposits",
        _ => null
    } is string typeLabel ? $"{typeLabel} are treated as non-taxable Self-Wallet Transfers." : null;

    private string ClassificationIconClasses => "rounded-full mr-2 flex items-center justify-center " + ClassificationIconModeClasses;

    /// <summary>
    /// A mode other than Table or List gives null, and concatenating null adds nothing to
    /// ClassificationIconClasses.
    /// </summary>
    private string ClassificationIconModeClasses => DisplayMode switch
    {
        VirtualScrollDisplayMode.Table => "w-5 h-5",
        VirtualScrollDisplayMode.List => "w-6 h-6 bg-gray-200",
        _ => null!,
    };

    
    /// <summary>
    /// The fallback matches List, so only Table mode gets the smaller icon.
    /// </summary>
    private Size ClassificationIconSize => DisplayMode switch
    {
        VirtualScrollDisplayMode.Table => Size.XS,
        VirtualScrollDisplayMode.List => Size.SM,
        _ => Size.SM,
    };
}
