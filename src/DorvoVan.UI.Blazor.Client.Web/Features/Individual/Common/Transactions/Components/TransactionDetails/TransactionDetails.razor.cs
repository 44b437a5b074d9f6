/*
 * Builds the transaction details table. A header row comes first, followed by up to four sections
 * in fixed order: debits, credits, margin gains and fees. Everything sits inside a CascadingValue
 * named "ShowLabelColumn", so the header row and every descendant row agree on whether the
 * source/destination column exists. Section titles and record lists come from the inherited base
 * class, except the literal "Fees" title.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Base;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails;

public class TransactionDetails : TransactionDetailsBase {
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pb-2 cursor-default");

        // The name must equal the CascadingParameter name in TransactionDetailsRow; otherwise rows
        // fall back to false and drop the label column.
        builder.OpenComponent<CascadingValue<bool>>(2);
        builder.AddComponentParameter(3, "Name", "ShowLabelColumn");
        builder.AddComponentParameter(4, "Value", ShowLabelColumn);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => {
            // The header row leaves Mobile at false, so it uses the desktop grid classes and is
            // hidden below the md breakpoint.
            content.OpenComponent<TransactionDetailsRow>(6);
            content.AddComponentParameter(7, "Class", "text-gray-900 text-base font-medium");
            content.AddAttribute(8, "DateColumn", (RenderFragment)(column => column.AddMarkupContent(9, "Date")));
            content.AddAttribute(10, "LabelColumn", (RenderFragment)(column => {
                // Deposit is checked first, so it wins when both are possible. For example,
                // {Withdrawal, Deposit} gives "Source", {Withdrawal} alone gives "Destination",
                // and neither gives "Source/Destination".
                var labelTitle = TransactionPossibleClassifications.Any(x => x == Classifications.Deposit)
                    ? "Source"
                    : TransactionPossibleClassifications.Any(x => x == Classifications.Withdrawal)
                        ? "Destination"
                        : "Source/Destination";
                column.AddContent(11, labelTitle);
            }));
            content.AddAttribute(12, "AssetColumn", (RenderFragment)(column => column.AddMarkupContent(13, "Asset")));
            // Right-aligns the header text, so it lines up with right-aligned numeric columns.
            content.AddAttribute(14, "ChangeColumn", (RenderFragment)(column =>
                column.AddMarkupContent(15, "<div class=\"flex justify-end\">Change</div>")));
            // The balance header wraps its label and an information icon in a tooltip shown below,
            // explaining that the figure is a cost-basis balance.
            content.AddAttribute(16, "BalanceColumn", (RenderFragment)(column => {
                column.OpenElement(17, "div");
                column.AddAttribute(18, "class", "flex justify-end");
                column.OpenComponent<Tooltip>(19);
                column.AddComponentParameter(20, "Content", "Amount of an asset with known cost basis from imported transactions.");
                column.AddComponentParameter(21, "Placement", (Placement?)Placement.Bottom);
                column.AddComponentParameter(22, "WrapperClass", "flex items-center");
                column.AddAttribute(23, "ChildContent", (RenderFragment)(tooltip => {
                    tooltip.AddMarkupContent(24, "<span>Cost Basis Balance</span>");
                    tooltip.OpenComponent<Icon>(25);
                    tooltip.AddComponentParameter(26, "Class", "ml-1.5 text-gray-600");
                    tooltip.AddComponentParameter(27, "Type", IconType.InformationCircle);
                    tooltip.AddComponentParameter(28, "Size", (Size?)Size.Small);
                    tooltip.CloseComponent();
                }));
                column.CloseComponent();
                column.CloseElement();
            }));
            content.CloseComponent();

            // Each section is emitted only when its list has entries, so no title appears above an
            // empty block. Each section has its own sequence numbers, so omitting one does not
            // shift the others.
            if (Debits.Any()) {
                content.OpenComponent<TransactionDetailSection>(29);
                content.AddComponentParameter(30, "Title", DebitSectionTitle);
                content.AddComponentParameter(31, "Records", Debits);
                content.CloseComponent();
            }

            if (Credits.Any()) {
                content.OpenComponent<TransactionDetailSection>(32);
                content.AddComponentParameter(33, "Title", CreditSectionTitle);
                content.AddComponentParameter(34, "Records", Credits);
                content.CloseComponent();
            }

            if (MarginGains.Any()) {
                content.OpenComponent<TransactionDetailSection>(35);
                content.AddComponentParameter(36, "Title", MarginSectionTitle);
                content.AddComponentParameter(37, "Records", MarginGains);
                content.CloseComponent();
            }

            if (Fees.Any()) {
                content.OpenComponent<TransactionDetailSection>(38);
                content.AddComponentParameter(39, "Title", "Fees");
                content.AddComponentParameter(40, "Records", Fees);
                content.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
