#pragma warning disable 1591
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using Microsoft.AspNetCore.Components;
#nullable restore
using DorvoVan.TransactionModel;

#line default
#line hidden
#nullable disable
#nullable restore
using DorvoVan.UI.State.Features.Individual.Report;

#line default
#line hidden
#nullable disable
#nullable restore
using DorvoVan.UI.Blazor.Components.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
using DorvoVan.UI.Blazor.Components.Common.Icon;

#line default
#line hidden
#nullable disable
#nullable restore
using DorvoVan.UI.Blazor.Components.Common.Tooltip;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The "Other" section of the report summary. Income-type rows appear only when that category
    /// is non-taxable and its value is above zero. Gifts sent appear whenever their value is above
    /// zero. The tax loss harvesting row appears only for the current year. End of year position
    /// and missing basis reconciliation always appear.
    /// </summary>
    public class OtherSummary : ReportSummaryBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Every sequence number passed to the builder is a fixed literal, unique in this method.
        /// Blazor diffs render trees by these numbers, so they must not be computed, reused or
        /// reordered. A new row needs numbers of its own, and existing ones should not be shifted.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Outer section. Every Open call below must be matched by a Close in reverse order, or
            // later siblings end up nested in the wrong element.
            __builder.OpenElement(0, "section");
            __builder.AddAttribute(1, "class", "grid border border-gray-200 rounded bg-white mt-6");
            __builder.OpenElement(2, "div");
            // The header wrapper and header classes come from ReportSummaryBase, so every summary
            // section shares the same header look.
            __builder.AddAttribute(3, "class", 
#nullable restore
        SectionHeaderWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", 
#nullable restore
                 SectionHeaderClass

#line default
#line hidden
#nullable disable
            );
            // Fixed heading text. It is written as raw markup because it has no dynamic part.
            __builder.AddMarkupContent(6, "\n            Other\n        ");
            // Closes the heading div and then the header wrapper. The body wrapper opened next is
            // a sibling of the header.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(7, "\n    ");
            // Body wrapper. The billing overlay is added first inside it, so it comes before every
            // row in document order.
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", 
#nullable restore
        SectionBillingOverlayWrapper

#line default
#line hidden
#nullable disable
            );
            __builder.OpenComponent<DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.ReportSummaryBillingOverlay>(10);
            // Whether the overlay shows depends only on BillingOverlayVisible. The rows below are
            // built either way.
            __builder.AddComponentParameter(11, "Visible", 
#nullable restore
                             BillingOverlayVisible

#line default
#line hidden
#nullable disable
            );
            // A click on the overlay goes to OpenCheckoutModal, not to OnDetailsClick, so the rows
            // underneath do not open.
            __builder.AddComponentParameter(12, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
                           OpenCheckoutModal

#line default
#line hidden
#nullable disable
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(13, "\n        ");
#nullable restore
          

    // With no selected report this is null, which hides the tax loss harvesting row.
    var selectedReportYear = ReportState.Value.SelectedReport?.Year;
    // The year comes from the UTC date. Near midnight on new year's eve, a local clock can already
    // be in the next year while this is not.
    var currentYear = DateTime.UtcNow.Date.Year;

#line default
#line hidden
#nullable disable
#nullable restore
     // Lifted comparison of int? with int. A null selected year is never equal, so the row renders
     // only when a report is selected and its year is the current UTC year.
     if (selectedReportYear == currentYear)
    {

#line default
#line hidden
#nullable disable
            // This block's numbers (14–49) are skipped when the condition is false. The gap leaves
            // the remaining rows' numbers unchanged, so the diff still matches them.
            __builder.AddMarkupContent(14, "        ");
            __builder.OpenElement(15, "div");
            // Null is passed to the class helpers because this row has no amount of its own.
            __builder.AddAttribute(16, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(null)

#line default
#line hidden
#nullable disable
            );
            // Details are opened with only a key and a title, with no amount or classifications.
            __builder.AddAttribute(17, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
    () => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("TaxLossHarvesting", "Tax Loss Harvesting"))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(18, "\n            ");
            __builder.OpenElement(19, "div");
            __builder.AddAttribute(20, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(21, "\n                ");
            __builder.OpenElement(22, "div");
            __builder.AddAttribute(23, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(24, "\n                    ");
            __builder.OpenElement(25, "span");
            __builder.AddAttribute(26, "class", 
#nullable restore
                         SectionBodyContentKeyTextClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(27, "Tax Loss Harvesting");
            __builder.CloseElement();
            __builder.AddMarkupContent(28, "\n                    ");
            // Help tooltip with static text. The question icon in ChildContent is the element that
            // triggers it.
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(29);
            __builder.AddComponentParameter(30, "Content", "View which assets have tax savings opportunities within your portfolio.");
            __builder.AddComponentParameter(31, "Placement", 
#nullable restore
                                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(32, "WrapperClass", 
#nullable restore
                                                                                               SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            // The tooltip's child content is a render fragment with its own builder. Its sequence
            // numbers continue the outer range so that no number repeats anywhere in the method.
            __builder.AddComponentParameter(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(34);
                __builder2.AddComponentParameter(35, "Class", "text-gray-600");
                __builder2.AddComponentParameter(36, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(37, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(38, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(39, "\n                ");
            __builder.OpenElement(40, "div");
            __builder.AddAttribute(41, "class", 
#nullable restore
                     SectionBodyContentValueClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(42, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(43);
            __builder.AddComponentParameter(44, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(45, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(46, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(47, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(48, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(49, "\n        ");
            __builder.CloseElement();
#nullable restore
    }

#line default
#line hidden
#nullable disable
#nullable restore
     // A zero, negative or taxable airdrop value hides the row. For example, a non-taxable Value
     // of 0 hides it, and a non-taxable Value of 12.5 shows it.
     if (!OverviewValues.Airdrop.IsTaxable && OverviewValues.Airdrop.Value > 0)
    {

#line default
#line hidden
#nullable disable
            __builder.AddMarkupContent(50, "        ");
            __builder.OpenElement(51, "div");
            // The amount is passed to every class helper in this row, so styling can depend on it.
            // The other income rows follow the same pattern.
            __builder.AddAttribute(52, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.Airdrop.Value)

#line default
#line hidden
#nullable disable
            );
            // The label carries a trailing colon, unlike the fixed-text rows. Only AirdropIncome
            // transactions are listed as the classification.
            __builder.AddAttribute(53, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("Airdrop", $"Airdrop:", OverviewValues.Airdrop.Value, new List<Classification>(){ Classifications.AirdropIncome }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(54, "\n            ");
            __builder.OpenElement(55, "div");
            __builder.AddAttribute(56, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.Airdrop.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(57, "\n                ");
            __builder.OpenElement(58, "div");
            __builder.AddAttribute(59, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            // The key text sits directly in the div here, without the span used by the tax loss
            // harvesting, gifts, forks and fixed rows.
            __builder.AddMarkupContent(60, "\n                        Airdrop\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(61);
            __builder.AddComponentParameter(62, "Content", "Total income from airdrops.");
            __builder.AddComponentParameter(63, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(64, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(65, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(66);
                __builder2.AddComponentParameter(67, "Class", "text-gray-600");
                __builder2.AddComponentParameter(68, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(69, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(70, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(71, "\n                ");
            __builder.OpenElement(72, "div");
            __builder.AddAttribute(73, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.Airdrop.Value)

#line default
#line hidden
#nullable disable
            );
            // The amount is shown through GetCurrencyString. Gifts received, rewards and gifts
            // sent show no amount text in their value cell.
            __builder.AddContent(74, 
#nullable restore
                                                                                                 GetCurrencyString(OverviewValues.Airdrop.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(75, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(76);
            __builder.AddComponentParameter(77, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.Airdrop.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(78, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(79, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(80, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(81, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(82, "\n        ");
            __builder.CloseElement();
#nullable restore
    }

#line default
#line hidden
#nullable disable
#nullable restore
     // end airdrop

    if (!OverviewValues.Interest.IsTaxable && OverviewValues.Interest.Value > 0)
    {

#line default
#line hidden
#nullable disable
            // Interest row, shown under the same rule as airdrop: non-taxable and above zero.
            __builder.AddMarkupContent(83, "        ");
            __builder.OpenElement(84, "div");
            __builder.AddAttribute(85, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.Interest.Value)

#line default
#line hidden
#nullable disable
            );
            // Details are filtered to InterestIncome only.
            __builder.AddAttribute(86, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("Interest", $"Interest:", OverviewValues.Interest.Value, new List<Classification>(){ Classifications.InterestIncome }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(87, "\n            ");
            __builder.OpenElement(88, "div");
            __builder.AddAttribute(89, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.Interest.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(90, "\n                ");
            __builder.OpenElement(91, "div");
            __builder.AddAttribute(92, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(93, "\n                        Interest\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(94);
            __builder.AddComponentParameter(95, "Content", "Total income from interest.");
            __builder.AddComponentParameter(96, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(97, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(98, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(99);
                __builder2.AddComponentParameter(100, "Class", "text-gray-600");
                __builder2.AddComponentParameter(101, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(102, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(103, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(104, "\n                ");
            __builder.OpenElement(105, "div");
            __builder.AddAttribute(106, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.Interest.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(107, 
#nullable restore
                                                                                                 GetCurrencyString(OverviewValues.Interest.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(108, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(109);
            __builder.AddComponentParameter(110, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.Interest.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(111, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(112, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(113, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(114, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(115, "\n        ");
            __builder.CloseElement();
#nullable restore
    } // end interest

    if (!OverviewValues.Mining.IsTaxable && OverviewValues.Mining.Value > 0)
    {

#line default
#line hidden
#nullable disable
            // Mining row, shown only when mining is non-taxable and its value is above zero.
            __builder.AddMarkupContent(116, "        ");
            __builder.OpenElement(117, "div");
            __builder.AddAttribute(118, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.Mining.Value)

#line default
#line hidden
#nullable disable
            );
            // Details are filtered to MiningIncome only.
            __builder.AddAttribute(119, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("Mining", $"Mining:", OverviewValues.Mining.Value, new List<Classification>(){ Classifications.MiningIncome }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(120, "\n            ");
            __builder.OpenElement(121, "div");
            __builder.AddAttribute(122, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.Mining.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(123, "\n                ");
            __builder.OpenElement(124, "div");
            __builder.AddAttribute(125, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(126, "\n                        Mining\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(127);
            __builder.AddComponentParameter(128, "Content", "Total income from mining.");
            __builder.AddComponentParameter(129, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(130, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(131, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(132);
                __builder2.AddComponentParameter(133, "Class", "text-gray-600");
                __builder2.AddComponentParameter(134, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(135, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(136, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(137, "\n                ");
            __builder.OpenElement(138, "div");
            __builder.AddAttribute(139, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.Mining.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(140, 
#nullable restore
                                                                                                 GetCurrencyString(OverviewValues.Mining.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(141, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(142);
            __builder.AddComponentParameter(143, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.Mining.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(144, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(145, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(146, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(147, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(148, "\n        ");
            __builder.CloseElement();
#nullable restore
    } // end mining

    if (!OverviewValues.Staking.IsTaxable && OverviewValues.Staking.Value > 0)
    {

#line default
#line hidden
#nullable disable
            // Staking row, shown only when staking is non-taxable and its value is above zero.
            __builder.AddMarkupContent(149, "        ");
            __builder.OpenElement(150, "div");
            __builder.AddAttribute(151, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.Staking.Value)

#line default
#line hidden
#nullable disable
            );
            // Details are filtered to StakingIncome only.
            __builder.AddAttribute(152, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("Staking", $"Staking:", OverviewValues.Staking.Value, new List<Classification>(){ Classifications.StakingIncome }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(153, "\n            ");
            __builder.OpenElement(154, "div");
            __builder.AddAttribute(155, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.Staking.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(156, "\n                ");
            __builder.OpenElement(157, "div");
            __builder.AddAttribute(158, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(159, "\n                        Staking\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(160);
            __builder.AddComponentParameter(161, "Content", "Total income from staking.");
            __builder.AddComponentParameter(162, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(163, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(164, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(165);
                __builder2.AddComponentParameter(166, "Class", "text-gray-600");
                __builder2.AddComponentParameter(167, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(168, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(169, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(170, "\n                ");
            __builder.OpenElement(171, "div");
            __builder.AddAttribute(172, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.Staking.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(173, 
#nullable restore
                                                                                                 GetCurrencyString(OverviewValues.Staking.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(174, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(175);
            __builder.AddComponentParameter(176, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.Staking.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(177, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(178, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(179, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(180, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(181, "\n        ");
            __builder.CloseElement();
#nullable restore
    } // end staking

    if (!OverviewValues.Income.IsTaxable && OverviewValues.Income.Value > 0)
    {

#line default
#line hidden
#nullable disable
            // Income row, shown only when income is non-taxable and its value is above zero.
            __builder.AddMarkupContent(182, "        ");
            __builder.OpenElement(183, "div");
            __builder.AddAttribute(184, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.Income.Value)

#line default
#line hidden
#nullable disable
            );
            // This row uses the general Income classification, not one of the specific income
            // kinds above.
            __builder.AddAttribute(185, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("Income", $"Income:", OverviewValues.Income.Value, new List<Classification>() { Classifications.Income }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(186, "\n            ");
            __builder.OpenElement(187, "div");
            __builder.AddAttribute(188, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.Income.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(189, "\n                ");
            __builder.OpenElement(190, "div");
            __builder.AddAttribute(191, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(192, "\n                        Income\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(193);
            __builder.AddComponentParameter(194, "Content", "Total income from being paid in crypto.");
            __builder.AddComponentParameter(195, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(196, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(197, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(198);
                __builder2.AddComponentParameter(199, "Class", "text-gray-600");
                __builder2.AddComponentParameter(200, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(201, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(202, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(203, "\n                ");
            __builder.OpenElement(204, "div");
            __builder.AddAttribute(205, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.Income.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(206, 
#nullable restore
                                                                                                 GetCurrencyString(OverviewValues.Income.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(207, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(208);
            __builder.AddComponentParameter(209, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.Income.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(210, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(211, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(212, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(213, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(214, "\n        ");
            __builder.CloseElement();
#nullable restore
    } // end income

    if (!OverviewValues.IncomingGifts.IsTaxable && OverviewValues.IncomingGifts.Value > 0)
    {

#line default
#line hidden
#nullable disable
            // Gifts received row, shown only when incoming gifts are non-taxable and their value
            // is above zero. Here the value decides visibility and styling but is never displayed.
            __builder.AddMarkupContent(215, "        ");
            __builder.OpenElement(216, "div");
            __builder.AddAttribute(217, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.IncomingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            // The amount is passed as null, so details open with the classification filter but no
            // total.
            __builder.AddAttribute(218, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("IncomingGifts", $"Gifts Received", null, new List<Classification>(){ Classifications.IncomingGift }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(219, "\n            ");
            __builder.OpenElement(220, "div");
            __builder.AddAttribute(221, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.IncomingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(222, "\n                ");
            __builder.OpenElement(223, "div");
            __builder.AddAttribute(224, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(225, "\n                    ");
            __builder.OpenElement(226, "span");
            __builder.AddAttribute(227, "class", 
#nullable restore
                         SectionBodyContentKeyTextClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(228, "Gifts Received");
            __builder.CloseElement();
            __builder.AddMarkupContent(229, "\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(230);
            __builder.AddComponentParameter(231, "Content", "Total income from received gifts.");
            __builder.AddComponentParameter(232, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(233, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(234, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(235);
                __builder2.AddComponentParameter(236, "Class", "text-gray-600");
                __builder2.AddComponentParameter(237, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(238, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(239, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(240, "\n                ");
            __builder.OpenElement(241, "div");
            __builder.AddAttribute(242, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.IncomingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            // Only the chevron goes in the value cell. No currency string is rendered for gifts
            // received.
            __builder.AddMarkupContent(243, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(244);
            __builder.AddComponentParameter(245, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.IncomingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(246, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(247, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(248, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(249, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(250, "\n        ");
            __builder.CloseElement();
#nullable restore
    } // end gifts received

    if (!OverviewValues.Reward.IsTaxable && OverviewValues.Reward.Value > 0)
    {

#line default
#line hidden
#nullable disable
            // Rewards row, shown only when rewards are non-taxable and their value is above zero.
            // The value decides visibility and styling, and no amount is displayed.
            __builder.AddMarkupContent(251, "        ");
            __builder.OpenElement(252, "div");
            __builder.AddAttribute(253, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.Reward.Value)

#line default
#line hidden
#nullable disable
            );
            // The details title is "Rewards" with no amount, while the row heading reads "Cashback
            // Rewards".
            __builder.AddAttribute(254, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("Reward", $"Rewards", null, new List<Classification>(){ Classifications.Reward }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(255, "\n            ");
            __builder.OpenElement(256, "div");
            __builder.AddAttribute(257, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.Reward.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(258, "\n                ");
            __builder.OpenElement(259, "div");
            __builder.AddAttribute(260, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            // The heading differs from the details key and title used above. Changing one does not
            // change the others.
            __builder.AddMarkupContent(261, "\n                        Cashback Rewards\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(262);
            __builder.AddComponentParameter(263, "Content", "Total non-taxable income from cashback rewards.");
            __builder.AddComponentParameter(264, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(265, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(266, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(267);
                __builder2.AddComponentParameter(268, "Class", "text-gray-600");
                __builder2.AddComponentParameter(269, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(270, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(271, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(272, "\n                ");
            __builder.OpenElement(273, "div");
            __builder.AddAttribute(274, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.Reward.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(275, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(276);
            __builder.AddComponentParameter(277, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.Reward.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(278, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(279, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(280, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(281, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(282, "\n        ");
            __builder.CloseElement();
#nullable restore
    }

#line default
#line hidden
#nullable disable
#nullable restore
     // Unlike the rows above, gifts sent ignore IsTaxable for visibility and show whenever their
     // value is above zero. Taxability only changes the tooltip text.
     if (OverviewValues.OutgoingGifts.Value > 0)
    {

#line default
#line hidden
#nullable disable
            __builder.AddMarkupContent(283, "        ");
            __builder.OpenElement(284, "div");
            __builder.AddAttribute(285, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.OutgoingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            // The amount is null here too. Details are filtered to OutgoingGift.
            __builder.AddAttribute(286, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("OutgoingGifts", $"Gifts Sent", null, new List<Classification>(){ Classifications.OutgoingGift }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(287, "\n            ");
            __builder.OpenElement(288, "div");
            __builder.AddAttribute(289, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.OutgoingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(290, "\n                ");
            __builder.OpenElement(291, "div");
            __builder.AddAttribute(292, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(293, "\n                    ");
            __builder.OpenElement(294, "span");
            __builder.AddAttribute(295, "class", 
#nullable restore
                         SectionBodyContentKeyTextClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(296, "Gifts Sent");
            __builder.CloseElement();
            __builder.AddMarkupContent(297, "\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(298);
            // The tooltip reflects the current setting. IsTaxable true reads "taxable", and false
            // reads "non-taxable".
            __builder.AddComponentParameter(299, "Content", 
#nullable restore
                                                $"Current tax settings treat sent crypto gifts as {(OverviewValues.OutgoingGifts.IsTaxable ? "taxable" : "non-taxable")}"

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(300, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(301, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(302, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(303);
                __builder2.AddComponentParameter(304, "Class", "text-gray-600");
                __builder2.AddComponentParameter(305, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(306, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(307, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(308, "\n                ");
            __builder.OpenElement(309, "div");
            __builder.AddAttribute(310, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.OutgoingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            // As with gifts received, only the chevron is rendered in the value cell, with no
            // amount.
            __builder.AddMarkupContent(311, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(312);
            __builder.AddComponentParameter(313, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.OutgoingGifts.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(314, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(315, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(316, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(317, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(318, "\n        ");
            __builder.CloseElement();
#nullable restore
    } // end gifts sent

    if (!OverviewValues.Forks.IsTaxable && OverviewValues.Forks.Value > 0)
    {

#line default
#line hidden
#nullable disable
            // Forks row, shown only when forks are non-taxable and their value is above zero.
            // Unlike the other income rows, the amount is shown but the details get null.
            __builder.AddMarkupContent(319, "        ");
            __builder.OpenElement(320, "div");
            __builder.AddAttribute(321, "class", 
#nullable restore
                 ReportSummaryBase.SectionBodyWrapperClass(OverviewValues.Forks.Value)

#line default
#line hidden
#nullable disable
            );
            // Details are filtered to HardForkIncome.
            __builder.AddAttribute(322, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("Forks", $"Forks", null, new List<Classification>(){ Classifications.HardForkIncome }))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(323, "\n            ");
            __builder.OpenElement(324, "div");
            __builder.AddAttribute(325, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(OverviewValues.Forks.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(326, "\n                ");
            __builder.OpenElement(327, "div");
            __builder.AddAttribute(328, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(329, "\n                    ");
            __builder.OpenElement(330, "span");
            __builder.AddAttribute(331, "class", 
#nullable restore
                         SectionBodyContentKeyTextClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(332, "Forks");
            __builder.CloseElement();
            __builder.AddMarkupContent(333, "\n                        ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(334);
            __builder.AddComponentParameter(335, "Content", "Total income from forks.");
            __builder.AddComponentParameter(336, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(337, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(338, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(339);
                __builder2.AddComponentParameter(340, "Class", "text-gray-600");
                __builder2.AddComponentParameter(341, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(342, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(343, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(344, "\n                ");
            __builder.OpenElement(345, "div");
            __builder.AddAttribute(346, "class", 
#nullable restore
                     SectionBodyContentValueClass(OverviewValues.Forks.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(347, 
#nullable restore
                                                                                                 GetCurrencyString(OverviewValues.Forks.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(348, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(349);
            __builder.AddComponentParameter(350, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(OverviewValues.Forks.Value)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(351, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(352, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(353, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(354, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(355, "\n        ");
            __builder.CloseElement();
#nullable restore
    } // end forks

#line default
#line hidden
#nullable disable
            // End of year position always renders, whatever the report year or values. Null goes
            // to the class helpers because the row has no amount.
            __builder.AddMarkupContent(356, "    ");
            __builder.OpenElement(357, "div");
            __builder.AddAttribute(358, "class", 
#nullable restore
     ReportSummaryBase.SectionBodyWrapperClass(null)

#line default
#line hidden
#nullable disable
            );
            // Details are opened with a key and title only.
            __builder.AddAttribute(359, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("EndOfYearPosition", "End Of Year Position"))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(360, "\n        ");
            __builder.OpenElement(361, "div");
            __builder.AddAttribute(362, "class", 
#nullable restore
             SectionBodyContentWrapperClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(363, "\n            ");
            __builder.OpenElement(364, "div");
            __builder.AddAttribute(365, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(366, "\n                ");
            __builder.OpenElement(367, "span");
            __builder.AddAttribute(368, "class", 
#nullable restore
                         SectionBodyContentKeyTextClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(369, "End of Year Position");
            __builder.CloseElement();
            __builder.AddMarkupContent(370, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(371);
            __builder.AddComponentParameter(372, "Content", "Your crypto holdings at year end.");
            __builder.AddComponentParameter(373, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(374, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(375, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(376);
                __builder2.AddComponentParameter(377, "Class", "text-gray-600");
                __builder2.AddComponentParameter(378, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(379, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(380, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(381, "\n                ");
            __builder.OpenElement(382, "div");
            __builder.AddAttribute(383, "class", 
#nullable restore
                     SectionBodyContentValueClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(384, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(385);
            __builder.AddComponentParameter(386, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(387, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(388, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(389, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(390, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(391, "\n        ");
            __builder.CloseElement();
            __builder.AddMarkupContent(392, "\n\n        \n        ");
            // Missing basis reconciliation always renders. Only the warning icon inside it depends
            // on MissingCostBasis.
            __builder.OpenElement(393, "div");
            __builder.AddAttribute(394, "class", 
#nullable restore
             ReportSummaryBase.SectionBodyWrapperClass(null)

#line default
#line hidden
#nullable disable
            );
            // Details are opened with a key and title only, with no amount or classification
            // filter.
            __builder.AddAttribute(395, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
() => OnDetailsClick.InvokeAsync(new ReportSummaryDetails("MissingBasisReconciliation", "Missing Basis Reconciliation"))

#line default
#line hidden
#nullable disable
            ));
            __builder.AddMarkupContent(396, "\n            ");
            __builder.OpenElement(397, "div");
            __builder.AddAttribute(398, "class", 
#nullable restore
                     SectionBodyContentWrapperClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(399, "\n                ");
            __builder.OpenElement(400, "div");
            __builder.AddAttribute(401, "class", 
#nullable restore
                     SectionBodyContentKeyClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(402, "\n                    ");
            __builder.OpenElement(403, "span");
            __builder.AddAttribute(404, "class", 
#nullable restore
                         SectionBodyContentKeyTextClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddContent(405, "Missing Basis Reconciliation");
            __builder.CloseElement();
            __builder.AddMarkupContent(406, "\n                    ");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(407);
            __builder.AddComponentParameter(408, "Content", "See how missing cost basis data is effecting your gains and losses.");
            __builder.AddComponentParameter(409, "Placement", 
#nullable restore
                                                           Placement.RightEnd

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(410, "WrapperClass", 
#nullable restore
                                                                                 SectionBodyTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(411, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(412);
                __builder2.AddComponentParameter(413, "Class", "text-gray-600");
                __builder2.AddComponentParameter(414, "Type", global::DorvoVan.UI.Common.Enums.IconType.Question);
                __builder2.AddComponentParameter(415, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(416, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(417, "\n                ");
            __builder.OpenElement(418, "div");
            __builder.AddAttribute(419, "class", 
#nullable restore
                     SectionBodyContentValueClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddMarkupContent(420, "\n                ");
#nullable restore
                     // The warning tooltip is added only when MissingCostBasis is true. Its
                     // numbers (421–431) are skipped otherwise, and the chevron's numbers stay the
                     // same.
                     if (MissingCostBasis)
                    {

#line default
#line hidden
#nullable disable
            __builder.AddMarkupContent(421, "\n                        ");
            // Placed below the icon, where the help tooltips use RightEnd. It uses the warning
            // wrapper class instead of the help tooltip wrapper.
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(422);
            __builder.AddComponentParameter(423, "Content", "It looks like some of your transactions for this tax year have missing cost basis. This could be leading to inflated capital gains.");
            __builder.AddComponentParameter(424, "Placement", 
#nullable restore
                                                               Placement.Bottom

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(425, "WrapperClass", 
#nullable restore
                                                                                         SectionBodyWarningTooltipWrapperClass

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(426, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(427);
                __builder2.AddComponentParameter(428, "Type", global::DorvoVan.UI.Common.Enums.IconType.OctagonExclamation);
                __builder2.AddComponentParameter(429, "Class", "text-warning-400");
                __builder2.AddComponentParameter(430, "Size", Size.XSmall);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(431, "\n                    ");
#nullable restore
                     }

#line default
#line hidden
#nullable disable
            __builder.AddMarkupContent(432, "\n                    ");
            // The chevron renders whether or not the warning is shown, so the row always looks
            // clickable.
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(433);
            __builder.AddComponentParameter(434, "Class", 
#nullable restore
                                SectionBodyContentValueIconClass(null)

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(435, "Type", global::DorvoVan.UI.Common.Enums.IconType.ChevronRight);
            __builder.AddComponentParameter(436, "Size", Size.XSmall);
            __builder.CloseComponent();
            __builder.AddMarkupContent(437, "\n                ");
            __builder.CloseElement();
            __builder.AddMarkupContent(438, "\n            ");
            __builder.CloseElement();
            __builder.AddMarkupContent(439, "\n        ");
            __builder.CloseElement();
            __builder.AddMarkupContent(440, "\n    ");
            // Closes the body wrapper opened after the header, then the outer section. The overlay
            // and all rows sit inside the body wrapper.
            __builder.CloseElement();
            __builder.AddMarkupContent(441, "\n");
            __builder.CloseElement();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
