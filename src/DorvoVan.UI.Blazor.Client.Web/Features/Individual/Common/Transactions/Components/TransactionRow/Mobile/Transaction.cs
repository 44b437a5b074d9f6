/*
 * Lays out one transaction row for mobile screens, using inherited values such as the class
 * strings, SummaryText, AssetIds and Props. The left section holds the classification display and
 * the warnings aside in mobile mode. The right section always shows the summary line with its
 * asset icons. When both credits and debits exist, a sent line with the debit assets is placed
 * above the summary line.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Mobile;

public class Transaction : TransactionBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", MobileWrapperClass);

        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", MobileLeftSectionWrapperClass);

        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", ItemsCenterClass);

        // No parameters are passed, because ClassificationDisplay takes its Transaction, Selected
        // and OnSelect from cascading values.
        __builder.OpenComponent<ClassificationDisplay>(6);
        __builder.CloseComponent();
        __builder.AddContent(7, "\n            ");
        __builder.OpenComponent<TransactionWarningsAside>(8);
        // Mobile is true here, so the warnings aside uses its mobile layout, disables tooltips and
        // stops click propagation.
        __builder.AddComponentParameter(9, "Mobile", true);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddContent(10, "\n    ");

        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", MobileRightSectionWrapperClass);

        // A row with credits and debits gets two lines, what was sent and then the main summary;
        // any other row gets only the main line.
        if (CreditAndDebitExist)
        {
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", MobileRowContentClass);

            __builder.OpenElement(15, "span");
            __builder.AddAttribute(16, "class", MobileRowContentSummaryClass);
            __builder.AddContent(17, SentSummaryText);
            __builder.CloseElement();

            __builder.AddContent(18, "\n                ");
            __builder.OpenComponent<TransactionRecordsIconGroup>(19);
            // DebitAssetIds feeds the sent line, while AssetIds feeds the main line below.
            __builder.AddComponentParameter(20, "AssetIds", DebitAssetIds);
            // Both icon groups receive the same display mode from the cascaded row parameters.
            __builder.AddComponentParameter(21, "TransactionDisplayMode", Props.DisplayMode);
            __builder.AddComponentParameter(22, "Class", MobileIconGroupClass);
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        // The main summary line is rendered whether or not the sent line appears.
        __builder.OpenElement(23, "div");
        __builder.AddAttribute(24, "class", MobileRowContentClass);

        __builder.OpenElement(25, "span");
        __builder.AddAttribute(26, "class", MobileRowContentSummaryClass);
        __builder.AddContent(27, SummaryText);
        __builder.CloseElement();

        __builder.AddContent(28, "\n            ");
        __builder.OpenComponent<TransactionRecordsIconGroup>(29);
        __builder.AddComponentParameter(30, "AssetIds", AssetIds);
        __builder.AddComponentParameter(31, "TransactionDisplayMode", Props.DisplayMode);
        __builder.AddComponentParameter(32, "Class", MobileIconGroupClass);
        __builder.CloseComponent();
        __builder.CloseElement();

        // Closes the right section and then the outer row wrapper.
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
