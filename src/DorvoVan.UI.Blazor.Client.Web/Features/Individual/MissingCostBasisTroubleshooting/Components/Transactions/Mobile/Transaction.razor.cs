/*
 * Renders one transaction as a compact mobile row, using the display values and CSS classes it
 * inherits from TransactionBase. The left section shows the classification next to the warnings
 * aside, which is switched to its mobile layout. The right section always has a summary row for
 * AssetIds. When the transaction has both credits and debits, a row for the sent (debit) side
 * comes before it.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions.Mobile;

public class Transaction : TransactionBase
{
    /// <summary>
    /// Each call site keeps a fixed sequence number so Blazor's diff can match frames between
    /// renders. The conditional block owns numbers 13 to 22, so leaving it out does not shift the
    /// numbers after it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", MobileWrapperClass);
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", MobileLeftSectionWrapperClass);
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", ItemsCenterClass);
        __builder.OpenComponent<ClassificationDisplay>(6);
        __builder.CloseComponent();
        __builder.AddMarkupContent(7, "\n            ");
        __builder.OpenComponent<TransactionWarningsAside>(8);
        // With Mobile set to true, the aside uses its mobile layout class and stops click
        // propagation, so a tap on a warning does not bubble up to the enclosing elements.
        __builder.AddComponentParameter(9, "Mobile", true);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(10, "\n    ");
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", MobileRightSectionWrapperClass);
        // The extra row appears only when both sides exist. It pairs SentSummaryText with the
        // debit asset icons, so the sent side shows above the main summary.
        if (CreditAndDebitExist)
        {
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", MobileRowContentClass);
            __builder.OpenElement(15, "span");
            __builder.AddAttribute(16, "class", MobileRowContentSummaryClass);
            __builder.AddContent(17, SentSummaryText);
            __builder.CloseElement();
            __builder.AddMarkupContent(18, "\n                ");
            __builder.OpenComponent<TransactionRecordsIconGroup>(19);
            __builder.AddComponentParameter(20, "AssetIds", DebitAssetIds);
            __builder.AddComponentParameter(21, "TransactionDisplayMode", Props.DisplayMode);
            __builder.AddComponentParameter(22, "Class", MobileIconGroupClass);
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        // This row renders in every case, with SummaryText and AssetIds, whether or not the sent
        // row above was added.
        __builder.OpenElement(23, "div");
        __builder.AddAttribute(24, "class", MobileRowContentClass);
        __builder.OpenElement(25, "span");
        __builder.AddAttribute(26, "class", MobileRowContentSummaryClass);
        __builder.AddContent(27, SummaryText);
        __builder.CloseElement();
        __builder.AddMarkupContent(28, "\n            ");
        __builder.OpenComponent<TransactionRecordsIconGroup>(29);
        __builder.AddComponentParameter(30, "AssetIds", AssetIds);
        __builder.AddComponentParameter(31, "TransactionDisplayMode", Props.DisplayMode);
        __builder.AddComponentParameter(32, "Class", MobileIconGroupClass);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
