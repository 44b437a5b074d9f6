/*
 * Renders the capital-gains card of the report summary as a section with a header and a body of
 * clickable rows. The header shows the country's capital-gains label and, when one exists, a help
 * tooltip. The body first places the billing overlay. Then come up to four optional rows (profits,
 * losses, short-term and long-term gains), each drawn only when CountryProvider supplies its
 * label, and last a total row that is always drawn. Every row shows a figure from OverviewValues
 * formatted by GetCurrencyString, and clicking a row passes a ReportSummaryDetails for that figure
 * to OnDetailsClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;

public class CapitalGainsSummary : ReportSummaryBase
{
    /// <summary>
    /// Builds the whole tree on each render. The first integer in every builder call is a fixed
    /// sequence number, unique in this method and rising in source order. The renderer pairs frames
    /// across renders by these numbers, so a skipped optional row leaves the other rows' numbers
    /// unchanged. New elements need new literal numbers, and each Open call needs a matching Close
    /// in reverse nesting order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "section");
        __builder.AddAttribute(1, "class", SectionWrapperClass);

        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", SectionHeaderWrapperClass);

        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", SectionHeaderClass);
        // The label text comes from CountryProvider, so the heading changes with the selected
        // country's wording.
        __builder.AddContent(6, CountryProvider.CapitalGainsLabel);

        // The help icon is drawn only when the country defines a summary text; otherwise the
        // header holds the label alone.
        if (CountryProvider.CapitalGainsSummaryLabel is not null)
        {
            __builder.OpenComponent<Tooltip>(7);
            __builder.AddComponentParameter(8, "Content", CountryProvider.CapitalGainsSummaryLabel);
            __builder.AddComponentParameter(9, "Placement", Placement.Left);
            __builder.AddComponentParameter(10, "WrapperClass", SectionBodyTooltipWrapperClass);
            // ChildContent is a render fragment with its own builder, which the Tooltip runs when
            // it renders. The question icon inside it is the tooltip's visible child, and its
            // sequence numbers continue the outer series.
            __builder.AddAttribute(11, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<Icon>(12);
                __builder2.AddComponentParameter(13, "Class", SectionBodyContentKeyIconClass);
                __builder2.AddComponentParameter(14, "Type", IconType.QuestionCircle);
                __builder2.AddComponentParameter(15, "Size", Size.Small);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        // Closes the header label div and then the header wrapper, so the tooltip sits inside the
        // label div next to the label text.
        __builder.CloseElement();
        __builder.CloseElement();

        // Adds literal whitespace text between the header and the body, matching the spacing of
        // the equivalent markup.
        __builder.AddMarkupContent(16, "\n    ");

        // This wrapper stays open until the end of the method, so the billing overlay and every
        // row, including the total, are its children.
        __builder.OpenElement(17, "div");
        __builder.AddAttribute(18, "class", SectionBillingOverlayWrapper);
        __builder.OpenComponent<ReportSummaryBillingOverlay>(19);
        __builder.AddComponentParameter(20, "Visible", BillingOverlayVisible);
        // A click on the overlay runs OpenCheckoutModal on this component; BillingOverlayVisible
        // decides whether the overlay is shown at all.
        __builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenCheckoutModal));
        __builder.CloseComponent();

        // Profits row, shown only when the country provides a profits label. The losses,
        // short-term and long-term rows below follow the same layout with their own figure.
        if (CountryProvider.ProfitsLabel is not null)
        {
            __builder.OpenElement(22, "div");
            __builder.AddAttribute(23, "class", SectionBodyWrapperClass(OverviewValues.TotalProfit));
            // The lambda reads the label and value when the row is clicked, not when it is
            // rendered. It sends the property name as Type and the label plus a colon as Name. For
            // a label "Profits" and a TotalProfit of 120, the details are ("TotalProfit",
            // "Profits:", 120).
            __builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                () => OnDetailsClick.InvokeAsync(new ReportSummaryDetails(nameof(OverviewValues.TotalProfit), CountryProvider.ProfitsLabel + ":", OverviewValues.TotalProfit))));

            __builder.OpenElement(25, "div");
            __builder.AddAttribute(26, "class", SectionBodyContentWrapperClass(OverviewValues.TotalProfit));

            __builder.OpenElement(27, "div");
            __builder.AddAttribute(28, "class", "flex items-center text-lg font-medium");
            __builder.AddContent(29, CountryProvider.ProfitsLabel);
            __builder.CloseElement();

            __builder.AddMarkupContent(30, "\n                    ");

            __builder.OpenElement(31, "div");
            // The figure's div carries two classes, the value class and a colour class, both
            // computed from the same figure and joined with a space.
            __builder.AddAttribute(32, "class", SectionBodyContentValueClass(OverviewValues.TotalProfit) + " " + SectionBodyContentValueColorClass(OverviewValues.TotalProfit));
            __builder.AddContent(33, GetCurrencyString(OverviewValues.TotalProfit));

            __builder.AddMarkupContent(34, "\n                        ");

            __builder.OpenComponent<Icon>(35);
            __builder.AddComponentParameter(36, "Class", SectionBodyContentValueIconClass(OverviewValues.TotalProfit));
            __builder.AddComponentParameter(37, "Type", IconType.ArrowSquareOut);
            __builder.AddComponentParameter(38, "Size", Size.Small);
            __builder.CloseComponent();
            // Closes the value div, so the arrow icon renders inside it right after the formatted
            // amount.
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Losses row; its layout and click payload mirror the profits row, using TotalLoss and the
        // losses label.
        if (CountryProvider.LossesLabel is not null)
        {
            __builder.OpenElement(39, "div");
            __builder.AddAttribute(40, "class", SectionBodyWrapperClass(OverviewValues.TotalLoss));
            __builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                () => OnDetailsClick.InvokeAsync(new ReportSummaryDetails(nameof(OverviewValues.TotalLoss), CountryProvider.LossesLabel + ":", OverviewValues.TotalLoss))));

            __builder.OpenElement(42, "div");
            __builder.AddAttribute(43, "class", SectionBodyContentWrapperClass(OverviewValues.TotalLoss));

            __builder.OpenElement(44, "div");
            __builder.AddAttribute(45, "class", "flex items-center text-lg font-medium");
            __builder.AddContent(46, CountryProvider.LossesLabel);
            __builder.CloseElement();

            __builder.AddMarkupContent(47, "\n                    ");

            __builder.OpenElement(48, "div");
            __builder.AddAttribute(49, "class", SectionBodyContentValueClass(OverviewValues.TotalLoss) + " " + SectionBodyContentValueColorClass(OverviewValues.TotalLoss));
            __builder.AddContent(50, GetCurrencyString(OverviewValues.TotalLoss));

            __builder.AddMarkupContent(51, "\n                        ");

            __builder.OpenComponent<Icon>(52);
            __builder.AddComponentParameter(53, "Class", SectionBodyContentValueIconClass(OverviewValues.TotalLoss));
            __builder.AddComponentParameter(54, "Type", IconType.ArrowSquareOut);
            __builder.AddComponentParameter(55, "Size", Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();
        }

        // The short-term row differs from the profits row in one way: a help tooltip follows the
        // label inside the same label div.
        if (CountryProvider.ShortCapitalGainsLabel is not null)
        {
            __builder.OpenElement(56, "div");
            __builder.AddAttribute(57, "class", SectionBodyWrapperClass(OverviewValues.ShortTermCapitalGain));
            __builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                () => OnDetailsClick.InvokeAsync(new ReportSummaryDetails(nameof(OverviewValues.ShortTermCapitalGain), CountryProvider.ShortCapitalGainsLabel + ":", OverviewValues.ShortTermCapitalGain))));

            __builder.OpenElement(59, "div");
            __builder.AddAttribute(60, "class", SectionBodyContentWrapperClass(OverviewValues.ShortTermCapitalGain));

            __builder.OpenElement(61, "div");
            __builder.AddAttribute(62, "class", "flex items-center text-lg font-medium");
            __builder.AddContent(63, CountryProvider.ShortCapitalGainsLabel);

            __builder.AddMarkupContent(64, "\n                        ");

            __builder.OpenComponent<Tooltip>(65);
            // This tooltip text is a fixed English string, not taken from CountryProvider, so it
            // stays the same for every country.
            __builder.AddComponentParameter(66, "Content", "Gains from assets held for less than one year.");
            __builder.AddComponentParameter(67, "Placement", Placement.Left);
            __builder.AddComponentParameter(68, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddAttribute(69, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<Icon>(70);
                __builder2.AddComponentParameter(71, "Class", SectionBodyContentKeyIconClass);
                __builder2.AddComponentParameter(72, "Type", IconType.QuestionCircle);
                __builder2.AddComponentParameter(73, "Size", Size.Small);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            // Closes the label div only after the tooltip, so the question icon sits beside the
            // label. In the profits and losses rows, the label div closes straight after the text.
            __builder.CloseElement();

            __builder.AddMarkupContent(74, "\n                    ");

            __builder.OpenElement(75, "div");
            __builder.AddAttribute(76, "class", SectionBodyContentValueClass(OverviewValues.ShortTermCapitalGain) + " " + SectionBodyContentValueColorClass(OverviewValues.ShortTermCapitalGain));
            __builder.AddContent(77, GetCurrencyString(OverviewValues.ShortTermCapitalGain));

            __builder.AddMarkupContent(78, "\n                        ");

            __builder.OpenComponent<Icon>(79);
            __builder.AddComponentParameter(80, "Class", SectionBodyContentValueIconClass(OverviewValues.ShortTermCapitalGain));
            __builder.AddComponentParameter(81, "Type", IconType.ArrowSquareOut);
            __builder.AddComponentParameter(82, "Size", Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Long-term row, built like the short-term row but with its own tooltip text and the
        // LongTermCapitalGain figure.
        if (CountryProvider.LongCapitalGainsLabel is not null)
        {
            __builder.OpenElement(83, "div");
            __builder.AddAttribute(84, "class", SectionBodyWrapperClass(OverviewValues.LongTermCapitalGain));
            __builder.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                () => OnDetailsClick.InvokeAsync(new ReportSummaryDetails(nameof(OverviewValues.LongTermCapitalGain), CountryProvider.LongCapitalGainsLabel + ":", OverviewValues.LongTermCapitalGain))));

            __builder.OpenElement(86, "div");
            __builder.AddAttribute(87, "class", SectionBodyContentWrapperClass(OverviewValues.LongTermCapitalGain));

            __builder.OpenElement(88, "div");
            __builder.AddAttribute(89, "class", "flex items-center text-lg font-medium");
            __builder.AddContent(90, CountryProvider.LongCapitalGainsLabel);

            __builder.AddMarkupContent(91, "\n                        ");

            __builder.OpenComponent<Tooltip>(92);
            __builder.AddComponentParameter(93, "Content", "Gains from assets held for greater than one year.");
            __builder.AddComponentParameter(94, "Placement", Placement.Left);
            __builder.AddComponentParameter(95, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddAttribute(96, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<Icon>(97);
                __builder2.AddComponentParameter(98, "Class", SectionBodyContentKeyIconClass);
                __builder2.AddComponentParameter(99, "Type", IconType.QuestionCircle);
                __builder2.AddComponentParameter(100, "Size", Size.Small);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.AddMarkupContent(101, "\n                    ");

            __builder.OpenElement(102, "div");
            __builder.AddAttribute(103, "class", SectionBodyContentValueClass(OverviewValues.LongTermCapitalGain) + " " + SectionBodyContentValueColorClass(OverviewValues.LongTermCapitalGain));
            __builder.AddContent(104, GetCurrencyString(OverviewValues.LongTermCapitalGain));

            __builder.AddMarkupContent(105, "\n                        ");

            __builder.OpenComponent<Icon>(106);
            __builder.AddComponentParameter(107, "Class", SectionBodyContentValueIconClass(OverviewValues.LongTermCapitalGain));
            __builder.AddComponentParameter(108, "Type", IconType.ArrowSquareOut);
            __builder.AddComponentParameter(109, "Size", Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();
        }

        // The total row has no label check and is always rendered. The h-14 class is appended to
        // whatever the wrapper helper returns for the total.
        __builder.OpenElement(110, "div");
        __builder.AddAttribute(111, "class", SectionBodyWrapperClass(OverviewValues.TotalCapitalGain) + " h-14");
        // Unlike the optional rows, this label is never checked for null. C# concatenation treats
        // a null label as empty, so Name would then be just ":".
        __builder.AddAttribute(112, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
            () => OnDetailsClick.InvokeAsync(new ReportSummaryDetails(nameof(OverviewValues.TotalCapitalGain), CountryProvider.TotalCapitalGainsLabel + ":", OverviewValues.TotalCapitalGain))));

        __builder.OpenElement(113, "div");
        __builder.AddAttribute(114, "class", SectionBodyContentWrapperClass(OverviewValues.TotalCapitalGain));

        __builder.OpenElement(115, "div");
        __builder.AddAttribute(116, "class", "flex items-center text-lg font-medium");
        __builder.AddContent(117, CountryProvider.TotalCapitalGainsLabel);
        __builder.CloseElement();

        __builder.AddMarkupContent(118, "\n                ");

        __builder.OpenElement(119, "div");
        // The total's figure gets font-semibold in place of the colour class the other rows use.
        __builder.AddAttribute(120, "class", SectionBodyContentValueClass(OverviewValues.TotalCapitalGain) + " font-semibold");
        __builder.AddContent(121, GetCurrencyString(OverviewValues.TotalCapitalGain));

        __builder.AddMarkupContent(122, "\n                    ");

        __builder.OpenComponent<Icon>(123);
        __builder.AddComponentParameter(124, "Class", SectionBodyContentValueIconClass(OverviewValues.TotalCapitalGain));
        __builder.AddComponentParameter(125, "Type", IconType.ArrowSquareOut);
        __builder.AddComponentParameter(126, "Size", Size.Small);
        __builder.CloseComponent();
        __builder.CloseElement();

        // Closes, in order, the total's content wrapper, the total row wrapper, the wrapper that
        // holds the billing overlay, and finally the outer section.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
