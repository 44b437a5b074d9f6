/*
 * Renders one transaction row as seen from a single selected asset, whose id is read from
 * TransactionWarningsState on every property access, so each render uses the current selection.
 * BuildRenderTree writes the markup by hand as two eleven-column grids: a left section with the
 * checkbox and inflow/outflow badge, timestamp, classification and platform, and a right section
 * with sent and received assets, the selected asset's balance and the potential impact. The
 * transaction data, display mode, disabled styling, summaries and asset id sets all come from
 * TransactionBase.
 */
using System;
using System.Collections.Generic;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Components.Common;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using DorvoVan.Numerics;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;

public class Transaction : TransactionBase
{
    #region Constants used to help display the correct CSS for tailwind styling.

    /// <summary>
    /// The column spans are balanced to fill eleven grid columns at each breakpoint. In the left
    /// section at lg the spans are 2+3+3+3=11, at md 3+4+4=11 with the timestamp hidden, and below
    /// md 5+6=11 with the source hidden. In the right section at md they are 3+1+3+2+2=11, and
    /// below md 7+2+2=11. Changing one span means rebalancing its neighbours.
    /// </summary>
    private const string RightSectionWrapperClass =
        "grid grid-cols-11 col-span-6 items-center";
    private const string RowContentSourceColumnClass =
        "mr-2.5 md:ml-6 lg:ml-0 hidden md:flex col-span-3 items-center justify-left";
    private const string RowContentDestinationColumnClass = "mr-2.5 col-span-7 md:col-span-3 flex items-center";
    private const string MarginColumnClass = "mr-2.5";
    private const string TruncateClass = "truncate";
    private const string TruncateColumnClass = "mr-2.5 truncate";
    private const string InflowColumnClass = "mr-2.5 truncate flex items-center col-span-5 md:col-span-3 lg:col-span-2";
    private const string TimestampColumnClass = "mr-2.5 items-center font-normal hidden lg:flex col-span-3";
    private const string TypeColumnClass = "mr-2.5 flex items-center col-span-6 md:col-span-4 lg:col-span-3";
    private const string SourceColumnClass = "mr-2.5 flex items-center hidden md:flex col-span-4 lg:col-span-3";

    #endregion Constants used to help display the correct CSS for tailwind styling.

    #region Internal state

    private string SelectedAssetId => TransactionWarningsState.Value.SelectedAssetId;
    /// <summary>
    /// GetAsset can return null, and BalanceDisplayFormat then falls back to the non-NFT format.
    /// </summary>
    private Asset? SelectedAsset => AssetsState.Value.GetAsset(SelectedAssetId);
    /// <summary>
    /// A null id set counts as false. When the asset is in both sets, the Inflow badge wins because
    /// it is checked first while rendering.
    /// </summary>
    private bool IsInflow => Transaction.InflowAssetIds?.Contains(SelectedAssetId) == true;
    private bool IsOutflow => Transaction.OutflowAssetIds?.Contains(SelectedAssetId) == true;
    /// <summary>
    /// NFTs are counts, so they are shown with no decimals.
    /// </summary>
    private string BalanceDisplayFormat => SelectedAsset is { IsNft: true } ? "N0" : "N2######";

    private string? Balance
    {
        get
        {
            // The transaction may hold several balance entries for the same asset, and their
            // ending balances are added together.
            var balanceEntries = Transaction.AssetBalances
                ?.Where(o => o.AssetId == SelectedAssetId)
                .ToArray();

            // This returns a dash when AssetBalances is null or has no entry for the selected
            // asset. That differs from the null returned below, which leaves the cell empty.
            if (balanceEntries == null || !balanceEntries.Any())
            {
                return "-";
            }

            var sum = balanceEntries.Sum(o => o.EndingBalance);

            if (sum == null)
            {
                return default;
            }

            // MidpointRounding.ToZero is the directed mode toward zero, so digits past the eighth
            // place are cut rather than rounded up. For example, 1.234567899 becomes 1.23456789.
            var truncatedSum = sum.Value.Round(8, MidpointRounding.ToZero);

            // The balance uses the culture from IndividualState, unlike the list-mode timestamp,
            // which is pinned to en-US.
            return truncatedSum.ToStringCustom(BalanceDisplayFormat, IndividualState.Value.CultureInfo);
        }
    }

    #endregion Internal state

    #region View

    /// <summary>
    /// RowContentModeClass and DisabledClass come from the base class, so a disabled row dims every
    /// section that interpolates DisabledClass.
    /// </summary>
    private string RowContentWrapperClass => $"grid grid-cols-11 text-gray-950 {RowContentModeClass}";

    private string LeftSectionWrapperClass => $"grid grid-cols-11 col-span-5 {DisabledClass}";
    private string RowContentIconClass => $"hidden md:flex col-span-1 {DisabledClass}";
    private string RowContentSourceSummaryClass => $"{DisabledClass} truncate hidden lg:flex";
    private string RowContentDestinationSummaryClass => $"{DisabledClass} truncate";
    private string BalanceColumnClass => $"mr-2.5 truncate {DisabledClass} col-span-2";
    /// <summary>
    /// The text colour follows the sign or state that the base class derives for the portfolio
    /// value.
    /// </summary>
    private string PotentialImpactColumnClass => $"ml-5.5 {TruncateClass} {DisabledClass} {TransactionPortfolioValueColorClass} col-span-2";

    /// <summary>
    /// The sequence numbers are hard-coded and must stay unique and fixed for each position,
    /// because Blazor diffs renders by them. Gaps are harmless, but reusing a number while editing
    /// breaks the diff.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", RowContentWrapperClass);

        // Left section
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", LeftSectionWrapperClass);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", InflowColumnClass);
        // The checkbox is always rendered, so only the badge next to it depends on the flow
        // direction.
        builder.OpenComponent<TransactionCheckboxAside>(6);
        builder.AddComponentParameter(7, "Class", "!mr-2 ml-0.5");
        builder.CloseComponent();
        if (IsInflow)
        {
            builder.OpenComponent<Badge>(8);
            builder.AddComponentParameter(9, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(10, "DisplayType", (DisplayType?)DisplayType.Success);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(content => content.AddContent(12, "Inflow")));
            builder.CloseComponent();
        }
        else if (IsOutflow)
        {
            builder.OpenComponent<Badge>(13);
            builder.AddComponentParameter(14, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(15, "DisplayType", (DisplayType?)DisplayType.Danger);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(content => content.AddContent(17, "Outflow")));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", TimestampColumnClass);
        // Without a timestamp the column stays empty, but the edited tooltip below can still
        // appear.
        if (Transaction.Timestamp.HasValue)
        {
            // List mode shows the full date and time in a fixed en-US pattern. Other modes show
            // only the culture's short time ("t"), which leaves the date to the surrounding
            // grouping.
            if (Props.DisplayMode == VirtualScrollDisplayMode.List)
            {
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "mr-2 font-medium mr-2.5 truncate");
                builder.AddContent(23, Transaction.Timestamp.Value.ToString("MMM dd, yyyy hh:mm tt", new CultureInfo("en-US")));
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", $"{TimeClass} mr-2.5 truncate");
                builder.AddContent(26, Transaction.Timestamp.Value.ToString("t", IndividualState.Value.CultureInfo));
                builder.CloseElement();
            }
        }
        // This tooltip sits in the timestamp column, which is visible only at lg. The
        // unconditional one in the type column uses a md:hidden wrapper to cover small screens.
        if (Transaction.Edited || Transaction.IsManual)
        {
            builder.OpenComponent<TransactionEditedTooltip>(27);
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", TypeColumnClass);
        builder.OpenComponent<ClassificationDisplay>(31);
        builder.CloseComponent();
        builder.OpenComponent<TransactionEditedTooltip>(33);
        builder.AddComponentParameter(34, "IconClass", "ml-2");
        builder.AddComponentParameter(35, "WrapperClass", "flex items-center md:hidden");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<TransactionPlatformDisplay>(37);
        builder.AddComponentParameter(38, "WrapperClass", SourceColumnClass);
        builder.CloseComponent();

        builder.CloseElement();

        // Right section
        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", RightSectionWrapperClass);

        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", RowContentSourceColumnClass);
        // The sent side is filled only when there are both credits and debits. Otherwise the div
        // is still emitted empty so that the grid columns stay aligned.
        if (CreditAndDebitExist)
        {
            builder.OpenComponent<TransactionRecordsIconGroup>(44);
            builder.AddComponentParameter(45, "AssetIds", (IReadOnlySet<string>)DebitAssetIds);
            builder.AddComponentParameter(46, "TransactionDisplayMode", Props.DisplayMode);
            builder.AddComponentParameter(47, "Class", DisabledClass);
            builder.CloseComponent();

            builder.OpenElement(49, "span");
            builder.AddAttribute(50, "class", RowContentSourceSummaryClass);
            builder.AddContent(51, SentSummaryText);
            builder.CloseElement();

            // The NFT tooltip is added only when debited NFTs exist, which keeps an empty tooltip
            // off the row.
            if (DebitNftIds.Any())
            {
                builder.OpenComponent<TransactionNftTooltip>(52);
                builder.AddComponentParameter(53, "AssetIds", (IImmutableSet<string>)DebitNftIds);
                builder.CloseComponent();
            }
        }
        builder.CloseElement();

        builder.OpenElement(55, "div");
        builder.AddAttribute(56, "class", RowContentIconClass);
        // The arrow appears only when the row has both sides; its cell is kept either way for
        // alignment.
        if (CreditAndDebitExist)
        {
            builder.OpenComponent<Icon>(57);
            builder.AddComponentParameter(58, "Type", IconType.ArrowRight);
            builder.AddComponentParameter(59, "Size", (Size?)Size.Medium);
            builder.AddComponentParameter(60, "Class", "text-gray-500");
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", RowContentDestinationColumnClass);
        // The received side is always rendered, so one-sided transactions show only this column.
        builder.OpenComponent<TransactionRecordsIconGroup>(64);
        builder.AddComponentParameter(65, "AssetIds", (IReadOnlySet<string>)AssetIds);
        builder.AddComponentParameter(66, "TransactionDisplayMode", Props.DisplayMode);
        builder.AddComponentParameter(67, "Class", DisabledClass);
        builder.CloseComponent();

        builder.OpenElement(69, "span");
        builder.AddAttribute(70, "class", RowContentDestinationSummaryClass);
        builder.AddContent(71, SummaryText);
        builder.CloseElement();

        if (NftIds.Any())
        {
            builder.OpenComponent<TransactionNftTooltip>(72);
            builder.AddComponentParameter(73, "AssetIds", (IImmutableSet<string>)NftIds);
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(75, "div");
        builder.AddAttribute(76, "class", BalanceColumnClass);
        // Balance is evaluated here on each render. A null result adds no text, while missing
        // entries show the dash.
        builder.AddContent(77, Balance);
        builder.CloseElement();

        builder.OpenElement(79, "div");
        builder.AddAttribute(80, "class", PotentialImpactColumnClass);
        // When portfolio data is disabled, the column is still emitted empty so the grid width is
        // preserved.
        if (EnablePortfolioData)
        {
            builder.AddContent(81, TransactionPortfolioGainValue);
        }
        builder.CloseElement();

        // This closes the right section; the next close ends the row wrapper opened at sequence 0.
        builder.CloseElement();

        builder.CloseElement();
    }

    #endregion View
}
