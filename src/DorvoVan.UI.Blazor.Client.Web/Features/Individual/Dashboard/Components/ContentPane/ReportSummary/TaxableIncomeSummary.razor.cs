/*
 * Builds the taxable-income card of the report summary as a Blazor render tree: a header, a
 * billing overlay, then one clickable row per income category, followed by an Other row and a
 * Total row. Each row shows a label, an optional help tooltip, the currency-formatted amount and a
 * chevron icon. Its CSS classes come from helper methods inherited from ReportSummaryBase, which
 * are passed that row's amount. Clicking a row raises OnDetailsClick with a ReportSummaryDetails
 * carrying a key, a label, an amount or null, and the classifications to filter by. Most category
 * rows appear only when their IsTaxable flag is set. Forks and royalties also need a positive
 * amount, while Other and Total always render.
 */
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Report;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;

/// <summary>
/// Declares no fields of its own. Every value it renders, every style helper and the
/// OnDetailsClick, BillingOverlayVisible and OpenCheckoutModal members come from ReportSummaryBase,
/// so changing what a row shows usually means changing OverviewValues or the base helpers rather
/// than this class.
/// </summary>
public class TaxableIncomeSummary : ReportSummaryBase
{
    /// <summary>
    /// Writes the whole markup in one pass on every render. The integer passed to each builder call
    /// is a sequence number that Blazor's diff uses to match frames between renders. Each must stay
    /// a fixed literal, unique and increasing through the method, so inserting a row means giving
    /// it fresh numbers rather than computing them. Every OpenElement or OpenComponent must be
    /// matched by the corresponding Close call in the same order, or the tree is malformed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The outer section stays open until the final CloseElement at the end of the method, so
        // every row below is a descendant of it.
        __builder.OpenElement(0, "section");
        __builder.AddAttribute(1, "class", SectionWrapperClass);
        // The header wrapper and the header div close immediately after the title text, so the
        // header holds only the static "Taxable Income" label.
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", SectionHeaderWrapperClass);
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", SectionHeaderClass);
        // Markup content is inserted as raw HTML, so the surrounding newlines and spaces become
        // literal whitespace text in the DOM.
        __builder.AddMarkupContent(6, "\n            Taxable Income\n        ");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(7, "\n    ");
        // This overlay wrapper div is not closed here. It stays open across all category rows, the
        // Other row and the Total row, and is closed by the second-to-last CloseElement. The
        // billing overlay component and every row are therefore siblings inside it.
        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class", SectionBillingOverlayWrapper);
        // The overlay is rendered before the rows, so in document order it precedes them inside
        // the shared wrapper.
        __builder.OpenComponent<ReportSummaryBillingOverlay>(10);
        // Visibility is passed as a parameter on each render, so toggling BillingOverlayVisible
        // and re-rendering shows or hides the overlay without rebuilding the rows.
        __builder.AddComponentParameter(11, "Visible", (object)BillingOverlayVisible);
        // Binds the overlay's click to OpenCheckoutModal with this component as the event
        // receiver, so the event is dispatched through this component rather than the overlay.
        __builder.AddComponentParameter(12, "OnClick", (object)EventCallback.Factory.Create<MouseEventArgs>(this, OpenCheckoutModal));
        __builder.CloseComponent();

        // Airdrop row: rendered only when the airdrop total is flagged taxable. A zero amount
        // still shows a row here, unlike the Forks and royalty rows further down.
        if (OverviewValues.Airdrop.IsTaxable)
        {
            __builder.OpenElement(13, "div");
            // The wrapper class is computed from the amount, so the same helper can style rows
            // differently depending on the value, for example zero versus non-zero, as decided in
            // ReportSummaryBase.
            __builder.AddAttribute(14, "class", SectionBodyWrapperClass(OverviewValues.Airdrop.Value));
            // The lambda reads OverviewValues.Airdrop.Value when the row is clicked, not when it
            // is rendered, so the details request carries whatever the amount is at click time.
            // The single-element collection expression restricts the details view to the
            // AirdropIncome classification.
            __builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "Airdrop",
                    "Airdrop:",
                    OverviewValues.Airdrop.Value,
                    [Classifications.AirdropIncome]))));
            __builder.OpenElement(16, "div");
            // The inner content wrapper is styled from the same amount as the outer row, keeping
            // both layers consistent for a given value.
            __builder.AddAttribute(17, "class", SectionBodyContentWrapperClass(OverviewValues.Airdrop.Value));
            __builder.OpenElement(18, "div");
            __builder.AddAttribute(19, "class", SectionBodyContentKeyClass);
            __builder.AddMarkupContent(20, "\n                        Airdrop\n                        ");
            // Tooltip wraps a question-mark icon supplied as ChildContent. The tooltip text
            // appears on the right of the icon, and the wrapper class is shared by every tooltip
            // in this card.
            __builder.OpenComponent<Tooltip>(21);
            __builder.AddComponentParameter(22, "Content", "Total income from airdrops.");
            __builder.AddComponentParameter(23, "Placement", Placement.Right);
            __builder.AddComponentParameter(24, "WrapperClass", SectionBodyTooltipWrapperClass);
            // The child fragment receives its own builder when the tooltip renders it. Its
            // sequence numbers still continue the parent's count so that each source position
            // keeps a unique number.
            __builder.AddComponentParameter(25, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Icon>(26);
                __builder2.AddComponentParameter(27, "Class", "text-gray-600");
                __builder2.AddComponentParameter(28, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
                __builder2.AddComponentParameter(29, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(30, "\n                    ");
            __builder.OpenElement(31, "div");
            // The value div's class also depends on the amount, which lets the base class vary the
            // styling of the figure by its value.
            __builder.AddAttribute(32, "class", SectionBodyContentValueClass(OverviewValues.Airdrop.Value));
            // AddContent inserts the formatted string as encoded text, so any characters returned
            // by GetCurrencyString are shown literally rather than parsed as HTML.
            __builder.AddContent(33, GetCurrencyString(OverviewValues.Airdrop.Value));
            __builder.AddMarkupContent(34, "\n                        ");
            __builder.OpenComponent<Icon>(35);
            // The chevron's class is derived from the amount as well, so the arrow can be styled
            // together with its row.
            __builder.AddComponentParameter(36, "Class", SectionBodyContentValueIconClass(OverviewValues.Airdrop.Value));
            __builder.AddComponentParameter(37, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(38, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            // Closes, in order, the value div, the content wrapper and the row wrapper opened at
            // the top of this block. The next row then starts as a sibling inside the overlay
            // wrapper.
            __builder.CloseElement();
        }

        // Interest row: same structure and rules as the Airdrop row, filtered by InterestIncome.
        // It uses its own sequence range so that Blazor can tell its frames apart when
        // neighbouring rows appear or disappear.
        if (OverviewValues.Interest.IsTaxable)
        {
            __builder.OpenElement(39, "div");
            __builder.AddAttribute(40, "class", SectionBodyWrapperClass(OverviewValues.Interest.Value));
            // As with every category row, the amount in the details request is read from
            // OverviewValues when the click happens.
            __builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "Interest",
                    "Interest:",
                    OverviewValues.Interest.Value,
                    [Classifications.InterestIncome]))));
            __builder.OpenElement(42, "div");
            __builder.AddAttribute(43, "class", SectionBodyContentWrapperClass(OverviewValues.Interest.Value));
            __builder.OpenElement(44, "div");
            __builder.AddAttribute(45, "class", SectionBodyContentKeyClass);
            __builder.AddMarkupContent(46, "\n                        Interest\n                        ");
            __builder.OpenComponent<Tooltip>(47);
            __builder.AddComponentParameter(48, "Content", "Total income from interest.");
            __builder.AddComponentParameter(49, "Placement", Placement.Right);
            __builder.AddComponentParameter(50, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddComponentParameter(51, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Icon>(52);
                __builder2.AddComponentParameter(53, "Class", "text-gray-600");
                __builder2.AddComponentParameter(54, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
                __builder2.AddComponentParameter(55, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(56, "\n                    ");
            __builder.OpenElement(57, "div");
            __builder.AddAttribute(58, "class", SectionBodyContentValueClass(OverviewValues.Interest.Value));
            __builder.AddContent(59, GetCurrencyString(OverviewValues.Interest.Value));
            __builder.AddMarkupContent(60, "\n                        ");
            __builder.OpenComponent<Icon>(61);
            __builder.AddComponentParameter(62, "Class", SectionBodyContentValueIconClass(OverviewValues.Interest.Value));
            __builder.AddComponentParameter(63, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(64, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Mining row: shown only when mining income is taxable, and it opens details filtered to
        // MiningIncome.
        if (OverviewValues.Mining.IsTaxable)
        {
            __builder.OpenElement(65, "div");
            __builder.AddAttribute(66, "class", SectionBodyWrapperClass(OverviewValues.Mining.Value));
            __builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "Mining",
                    "Mining:",
                    OverviewValues.Mining.Value,
                    [Classifications.MiningIncome]))));
            __builder.OpenElement(68, "div");
            __builder.AddAttribute(69, "class", SectionBodyContentWrapperClass(OverviewValues.Mining.Value));
            __builder.OpenElement(70, "div");
            __builder.AddAttribute(71, "class", SectionBodyContentKeyClass);
            __builder.AddMarkupContent(72, "\n                        Mining\n                        ");
            __builder.OpenComponent<Tooltip>(73);
            __builder.AddComponentParameter(74, "Content", "Total income from mining.");
            __builder.AddComponentParameter(75, "Placement", Placement.Right);
            __builder.AddComponentParameter(76, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddComponentParameter(77, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Icon>(78);
                __builder2.AddComponentParameter(79, "Class", "text-gray-600");
                __builder2.AddComponentParameter(80, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
                __builder2.AddComponentParameter(81, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(82, "\n                    ");
            __builder.OpenElement(83, "div");
            __builder.AddAttribute(84, "class", SectionBodyContentValueClass(OverviewValues.Mining.Value));
            __builder.AddContent(85, GetCurrencyString(OverviewValues.Mining.Value));
            __builder.AddMarkupContent(86, "\n                        ");
            __builder.OpenComponent<Icon>(87);
            __builder.AddComponentParameter(88, "Class", SectionBodyContentValueIconClass(OverviewValues.Mining.Value));
            __builder.AddComponentParameter(89, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(90, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Staking row: follows the same taxable-only rule and opens details filtered to
        // StakingIncome.
        if (OverviewValues.Staking.IsTaxable)
        {
            __builder.OpenElement(91, "div");
            __builder.AddAttribute(92, "class", SectionBodyWrapperClass(OverviewValues.Staking.Value));
            __builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "Staking",
                    "Staking:",
                    OverviewValues.Staking.Value,
                    [Classifications.StakingIncome]))));
            __builder.OpenElement(94, "div");
            __builder.AddAttribute(95, "class", SectionBodyContentWrapperClass(OverviewValues.Staking.Value));
            __builder.OpenElement(96, "div");
            __builder.AddAttribute(97, "class", SectionBodyContentKeyClass);
            __builder.AddMarkupContent(98, "\n                        Staking\n                        ");
            __builder.OpenComponent<Tooltip>(99);
            __builder.AddComponentParameter(100, "Content", "Total income from staking.");
            __builder.AddComponentParameter(101, "Placement", Placement.Right);
            __builder.AddComponentParameter(102, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddComponentParameter(103, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Icon>(104);
                __builder2.AddComponentParameter(105, "Class", "text-gray-600");
                __builder2.AddComponentParameter(106, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
                __builder2.AddComponentParameter(107, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(108, "\n                    ");
            __builder.OpenElement(109, "div");
            __builder.AddAttribute(110, "class", SectionBodyContentValueClass(OverviewValues.Staking.Value));
            __builder.AddContent(111, GetCurrencyString(OverviewValues.Staking.Value));
            __builder.AddMarkupContent(112, "\n                        ");
            __builder.OpenComponent<Icon>(113);
            __builder.AddComponentParameter(114, "Class", SectionBodyContentValueIconClass(OverviewValues.Staking.Value));
            __builder.AddComponentParameter(115, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(116, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Income row covers crypto received as payment, per its tooltip, and is again gated only
        // on IsTaxable.
        if (OverviewValues.Income.IsTaxable)
        {
            __builder.OpenElement(117, "div");
            __builder.AddAttribute(118, "class", SectionBodyWrapperClass(OverviewValues.Income.Value));
            // Its classification is the general Income value rather than a more specific income
            // type.
            __builder.AddAttribute(119, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "Income",
                    "Income:",
                    OverviewValues.Income.Value,
                    [Classifications.Income]))));
            __builder.OpenElement(120, "div");
            __builder.AddAttribute(121, "class", SectionBodyContentWrapperClass(OverviewValues.Income.Value));
            __builder.OpenElement(122, "div");
            __builder.AddAttribute(123, "class", SectionBodyContentKeyClass);
            __builder.AddMarkupContent(124, "\n                        Income\n                        ");
            __builder.OpenComponent<Tooltip>(125);
            __builder.AddComponentParameter(126, "Content", "Total income from being paid in crypto.");
            __builder.AddComponentParameter(127, "Placement", Placement.Right);
            __builder.AddComponentParameter(128, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddComponentParameter(129, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Icon>(130);
                __builder2.AddComponentParameter(131, "Class", "text-gray-600");
                __builder2.AddComponentParameter(132, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
                __builder2.AddComponentParameter(133, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(134, "\n                    ");
            __builder.OpenElement(135, "div");
            __builder.AddAttribute(136, "class", SectionBodyContentValueClass(OverviewValues.Income.Value));
            __builder.AddContent(137, GetCurrencyString(OverviewValues.Income.Value));
            __builder.AddMarkupContent(138, "\n                        ");
            __builder.OpenComponent<Icon>(139);
            __builder.AddComponentParameter(140, "Class", SectionBodyContentValueIconClass(OverviewValues.Income.Value));
            __builder.AddComponentParameter(141, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(142, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Gifts Received row: gated on IsTaxable like the rows above, but laid out differently,
        // with a styled span label and no tooltip.
        if (OverviewValues.IncomingGifts.IsTaxable)
        {
            __builder.OpenElement(143, "div");
            __builder.AddAttribute(144, "class", SectionBodyWrapperClass(OverviewValues.IncomingGifts.Value));
            // The key "IncomingGifts" differs from the label "Gifts Received", and the amount slot
            // is null here, so the details handler receives no amount for this row even though one
            // is displayed.
            __builder.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "IncomingGifts",
                    "Gifts Received",
                    null,
                    [Classifications.IncomingGift]))));
            __builder.OpenElement(146, "div");
            __builder.AddAttribute(147, "class", SectionBodyContentWrapperClass(OverviewValues.IncomingGifts.Value));
            __builder.OpenElement(148, "div");
            __builder.AddAttribute(149, "class", SectionBodyContentKeyClass);
            // The label sits in a span with SectionBodyContentKeyTextClass instead of raw markup
            // text, the layout also used by the Forks and royalty rows.
            __builder.OpenElement(150, "span");
            __builder.AddAttribute(151, "class", SectionBodyContentKeyTextClass);
            // AddContent encodes this label as plain text, whereas the rows with tooltips emit
            // their labels as markup.
            __builder.AddContent(152, "Gifts Received");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(153, "\n                    ");
            __builder.OpenElement(154, "div");
            __builder.AddAttribute(155, "class", SectionBodyContentValueClass(OverviewValues.IncomingGifts.Value));
            __builder.AddContent(156, GetCurrencyString(OverviewValues.IncomingGifts.Value));
            __builder.AddMarkupContent(157, "\n                        ");
            __builder.OpenComponent<Icon>(158);
            __builder.AddComponentParameter(159, "Class", SectionBodyContentValueIconClass(OverviewValues.IncomingGifts.Value));
            __builder.AddComponentParameter(160, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(161, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Reward row: keyed "Reward" and filtered by the Reward classification, but labelled
        // "Cashback Rewards" on screen.
        if (OverviewValues.Reward.IsTaxable)
        {
            __builder.OpenElement(162, "div");
            __builder.AddAttribute(163, "class", SectionBodyWrapperClass(OverviewValues.Reward.Value));
            __builder.AddAttribute(164, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "Reward",
                    "Reward:",
                    OverviewValues.Reward.Value,
                    [Classifications.Reward]))));
            __builder.OpenElement(165, "div");
            __builder.AddAttribute(166, "class", SectionBodyContentWrapperClass(OverviewValues.Reward.Value));
            __builder.OpenElement(167, "div");
            __builder.AddAttribute(168, "class", SectionBodyContentKeyClass);
            // The displayed label here differs from the "Reward:" label passed in the details
            // request.
            __builder.AddMarkupContent(169, "\n                        Cashback Rewards\n                        ");
            __builder.OpenComponent<Tooltip>(170);
            __builder.AddComponentParameter(171, "Content", "Total income from cashback rewards.");
            __builder.AddComponentParameter(172, "Placement", Placement.Right);
            __builder.AddComponentParameter(173, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddComponentParameter(174, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Icon>(175);
                __builder2.AddComponentParameter(176, "Class", "text-gray-600");
                __builder2.AddComponentParameter(177, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
                __builder2.AddComponentParameter(178, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(179, "\n                    ");
            __builder.OpenElement(180, "div");
            __builder.AddAttribute(181, "class", SectionBodyContentValueClass(OverviewValues.Reward.Value));
            __builder.AddContent(182, GetCurrencyString(OverviewValues.Reward.Value));
            __builder.AddMarkupContent(183, "\n                        ");
            __builder.OpenComponent<Icon>(184);
            __builder.AddComponentParameter(185, "Class", SectionBodyContentValueIconClass(OverviewValues.Reward.Value));
            __builder.AddComponentParameter(186, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(187, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // The property pattern requires Forks to be non-null with IsTaxable set, and binds it to
        // forks. It then also requires a positive amount, so a taxable zero or negative total
        // hides this row. For example, IsTaxable true with Value 0 renders nothing, while Value
        // 12.5 renders the row.
        if (OverviewValues.Forks is { IsTaxable: true } forks && forks.Value > 0)
        {
            __builder.OpenElement(188, "div");
            // The body re-reads OverviewValues.Forks rather than the bound forks variable, so the
            // rendered figures come from the property as it stands during this render.
            __builder.AddAttribute(189, "class", SectionBodyWrapperClass(OverviewValues.Forks.Value));
            // Like Gifts Received, this row passes null for the amount and a distinct key and
            // label, filtering details to HardForkIncome.
            __builder.AddAttribute(190, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "Forks",
                    "Forks",
                    null,
                    [Classifications.HardForkIncome]))));
            __builder.OpenElement(191, "div");
            __builder.AddAttribute(192, "class", SectionBodyContentWrapperClass(OverviewValues.Forks.Value));
            __builder.OpenElement(193, "div");
            __builder.AddAttribute(194, "class", SectionBodyContentKeyClass);
            __builder.OpenElement(195, "span");
            __builder.AddAttribute(196, "class", SectionBodyContentKeyTextClass);
            __builder.AddContent(197, "Forks");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(198, "\n                    ");
            __builder.OpenElement(199, "div");
            __builder.AddAttribute(200, "class", SectionBodyContentValueClass(OverviewValues.Forks.Value));
            __builder.AddContent(201, GetCurrencyString(OverviewValues.Forks.Value));
            __builder.AddMarkupContent(202, "\n                        ");
            __builder.OpenComponent<Icon>(203);
            __builder.AddComponentParameter(204, "Class", SectionBodyContentValueIconClass(OverviewValues.Forks.Value));
            __builder.AddComponentParameter(205, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(206, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Royalty row: uses the same pattern as Forks, non-null, taxable and strictly positive, so
        // it disappears for zero totals even when flagged taxable.
        if (OverviewValues.RoyaltyIncome is { IsTaxable: true } royaltyIncome && royaltyIncome.Value > 0)
        {
            __builder.OpenElement(207, "div");
            __builder.AddAttribute(208, "class", SectionBodyWrapperClass(OverviewValues.RoyaltyIncome.Value));
            // The key is "RoyaltyIncome" while the label is "Royalties", and the amount is null,
            // matching the Forks row's request shape.
            __builder.AddAttribute(209, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                    "RoyaltyIncome",
                    "Royalties",
                    null,
                    [Classifications.RoyaltyIncome]))));
            __builder.OpenElement(210, "div");
            __builder.AddAttribute(211, "class", SectionBodyContentWrapperClass(OverviewValues.RoyaltyIncome.Value));
            __builder.OpenElement(212, "div");
            __builder.AddAttribute(213, "class", SectionBodyContentKeyClass);
            __builder.OpenElement(214, "span");
            __builder.AddAttribute(215, "class", SectionBodyContentKeyTextClass);
            __builder.AddContent(216, "Royalties");
            __builder.CloseElement();
            __builder.AddMarkupContent(217, "\n                        ");
            // Unlike Forks and Gifts Received, this span-labelled row still appends a help tooltip
            // after its label text.
            __builder.OpenComponent<Tooltip>(218);
            __builder.AddComponentParameter(219, "Content", "Total income from royalties.");
            __builder.AddComponentParameter(220, "Placement", Placement.Right);
            __builder.AddComponentParameter(221, "WrapperClass", SectionBodyTooltipWrapperClass);
            __builder.AddComponentParameter(222, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Icon>(223);
                __builder2.AddComponentParameter(224, "Class", "text-gray-600");
                __builder2.AddComponentParameter(225, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
                __builder2.AddComponentParameter(226, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(227, "\n                    ");
            __builder.OpenElement(228, "div");
            __builder.AddAttribute(229, "class", SectionBodyContentValueClass(OverviewValues.RoyaltyIncome.Value));
            __builder.AddContent(230, GetCurrencyString(OverviewValues.RoyaltyIncome.Value));
            __builder.AddMarkupContent(231, "\n                        ");
            __builder.OpenComponent<Icon>(232);
            __builder.AddComponentParameter(233, "Class", SectionBodyContentValueIconClass(OverviewValues.RoyaltyIncome.Value));
            __builder.AddComponentParameter(234, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
            __builder.AddComponentParameter(235, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Other row: rendered on every pass with no taxable or amount check. OverviewValues.Other
        // is used directly as the amount, not through a .Value member like the categories above.
        __builder.OpenElement(236, "div");
        __builder.AddAttribute(237, "class", SectionBodyWrapperClass(OverviewValues.Other));
        // The click handler sends the current Other amount and restricts details to OtherIncome.
        __builder.AddAttribute(238, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
            async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                "Other",
                "Other:",
                OverviewValues.Other,
                [Classifications.OtherIncome]))));
        __builder.OpenElement(239, "div");
        __builder.AddAttribute(240, "class", SectionBodyContentWrapperClass(OverviewValues.Other));
        __builder.OpenElement(241, "div");
        __builder.AddAttribute(242, "class", SectionBodyContentKeyClass);
        __builder.AddMarkupContent(243, "\n                    Other\n                    ");
        __builder.OpenComponent<Tooltip>(244);
        // The tooltip names forks among the sources counted here, while a separate Forks row above
        // can also appear when its own conditions hold.
        __builder.AddComponentParameter(245, "Content", "Total income from forks and other sources.");
        __builder.AddComponentParameter(246, "Placement", Placement.Right);
        __builder.AddComponentParameter(247, "WrapperClass", SectionBodyTooltipWrapperClass);
        __builder.AddComponentParameter(248, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Icon>(249);
            __builder2.AddComponentParameter(250, "Class", "text-gray-600");
            __builder2.AddComponentParameter(251, "Type", DorvoVan.UI.Common.Enums.IconType.QuestionMark);
            __builder2.AddComponentParameter(252, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(253, "\n                ");
        __builder.OpenElement(254, "div");
        __builder.AddAttribute(255, "class", SectionBodyContentValueClass(OverviewValues.Other));
        __builder.AddContent(256, GetCurrencyString(OverviewValues.Other));
        __builder.AddMarkupContent(257, "\n                    ");
        __builder.OpenComponent<Icon>(258);
        __builder.AddComponentParameter(259, "Class", SectionBodyContentValueIconClass(OverviewValues.Other));
        __builder.AddComponentParameter(260, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
        __builder.AddComponentParameter(261, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        // The markup text here is whitespace between the Other row and the Total row, both inside
        // the still-open overlay wrapper.
        __builder.AddMarkupContent(262, "\n        ");
        __builder.OpenElement(263, "div");
        // Appends h-14 to the computed wrapper class so that the Total row gets a fixed height on
        // top of whatever the helper returns for TotalTaxableIncome.
        __builder.AddAttribute(264, "class", $"{SectionBodyWrapperClass(OverviewValues.TotalTaxableIncome)} h-14");
        // The Total row passes null for classifications, so the details request carries the total
        // amount without a classification filter.
        __builder.AddAttribute(265, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
            async () => await OnDetailsClick.InvokeAsync(new ReportSummaryDetails(
                "TotalTaxableIncome",
                "Total Taxable Income:",
                OverviewValues.TotalTaxableIncome,
                null))));
        __builder.OpenElement(266, "div");
        __builder.AddAttribute(267, "class", SectionBodyContentWrapperClass(OverviewValues.TotalTaxableIncome));
        __builder.OpenElement(268, "div");
        // The Total label uses fixed utility classes instead of SectionBodyContentKeyClass and has
        // no tooltip.
        __builder.AddAttribute(269, "class", "flex items-center text-lg font-medium");
        __builder.AddMarkupContent(270, "\n                    Total\n                ");
        __builder.CloseElement();
        __builder.AddMarkupContent(271, "\n                ");
        __builder.OpenElement(272, "div");
        // Adds font-semibold to the amount-dependent value class, so the total's weight is set
        // here regardless of what the helper returns.
        __builder.AddAttribute(273, "class", $"{SectionBodyContentValueClass(OverviewValues.TotalTaxableIncome)} font-semibold");
        __builder.AddContent(274, GetCurrencyString(OverviewValues.TotalTaxableIncome));
        __builder.AddMarkupContent(275, "\n                    ");
        __builder.OpenComponent<Icon>(276);
        __builder.AddComponentParameter(277, "Class", SectionBodyContentValueIconClass(OverviewValues.TotalTaxableIncome));
        __builder.AddComponentParameter(278, "Type", DorvoVan.UI.Common.Enums.IconType.RightChevron);
        __builder.AddComponentParameter(279, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Small);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        // Closes the overlay wrapper div opened after the header, which has contained every row
        // since then.
        __builder.CloseElement();
        // Closes the outer section, balancing the first OpenElement of the method.
        __builder.CloseElement();
    }
}
