/*
 * Renders one table row of a portfolio asset breakdown for a single AssetHoldingsEntry, emitting
 * one td per configured column. BuildRenderTree wraps the row in an
 * AssetHoldingsEntryContextProvider keyed by the entry's AssetId. The AssetHoldingsEntryContext it
 * supplies (asset details, daily change and its loading state, sparkline, cost-basis flags) is
 * passed to the per-column Render methods, which a switch on column type selects. Those methods
 * combine the context with the entry's own values and inherited helpers such as UnknownPrice and
 * NegativeEndingBalance, falling back to dashes, empty cells or skeleton placeholders.
 * SetParametersAsync and ShouldRender together suppress re-rendering unless the entry or the
 * column list actually changes.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionBreakdown;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown.Warnings;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Progress;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Links;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Size = DorvoVan.UI.Blazor.Components.Enums.Size;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetLink;
using AssetHoldingsEntry = DorvoVan.UI.State.Features.Individual.Portfolio.Models.AssetHoldingsEntry;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown
{
    /// <summary>
    /// Row component driven by the inherited AssetHoldingsEntry parameter and the Columns list
    /// below; it has no markup file, so the whole tree is built by hand in BuildRenderTree and the
    /// Render methods.
    /// </summary>
    public class AssetHoldingsEntryRow : AssetBreakdownBase
    {
        /// <summary>
        /// Target of the "How is this calculated?" link at the bottom of the cost-basis breakdown
        /// tooltip, opened in a new tab.
        /// </summary>
        private const string CostBasisHelpUrl = "https://help.portfolio-tracker.example/en/articles/10302709-how-are-cost-basis-numbers-in-the-portfolio-tracker-calculated";

        /// <summary>
        /// Inserted as a query value into the chart link built in RenderTradingViewCell.
        /// </summary>
        private const string TradingViewAffiliateId = "YOUR_AFFILIATE_ID";

        /// <summary>
        /// Result of the last SetParametersAsync decision, returned by ShouldRender; starts true so
        /// the first render always happens.
        /// </summary>
        private bool _shouldRender = true;

        /// <summary>
        /// Copy of the column list taken after each parameter update, so the next update can
        /// compare against it even if the caller mutates the same list instance in place; comparing
        /// against the live reference would always find it equal.
        /// </summary>
        private AssetBreakdownTableColumn[]? _lastColumns;

        [Parameter]
        public required IList<AssetBreakdownTableColumn> Columns { get; set; }

        /// <summary>
        /// Returning false skips this component's diff. Row content updates only when
        /// SetParametersAsync found a different entry or changed columns.
        /// </summary>
        protected override bool ShouldRender() => _shouldRender;

        /// <summary>
        /// Decides whether the row needs to re-render before the base class assigns the new values.
        /// </summary>
        public override async Task SetParametersAsync(ParameterView parameters)
        {
            // The render flag changes only when AssetHoldingsEntry or changed Columns are among the
            // supplied parameters. Otherwise the previous decision stands.
            if (parameters.TryGetValue("AssetHoldingsEntry", out AssetHoldingsEntry? assetHoldingsEntry))
            {
                // Compared before base.SetParametersAsync runs, because afterwards the
                // AssetHoldingsEntry property already holds the new value and would always equal
                // it. An equal entry sets the flag to false, although a changed Columns list below
                // can still set it back to true.
                _shouldRender = !assetHoldingsEntry.Equals(AssetHoldingsEntry);
            }

            // A change is detected when there is no previous snapshot, the new list is null, or
            // the items differ in order or value; for example reordering [Asset, Price] to [Price,
            // Asset] fails SequenceEqual and forces a render.
            if (parameters.TryGetValue("Columns", out IList<AssetBreakdownTableColumn>? columns)
                && (_lastColumns is null || columns is null || !columns.SequenceEqual(_lastColumns)))
            {
                _shouldRender = true;
            }

            // Base assignment must follow the comparisons above and precede the snapshot below, so
            // the snapshot reflects the list now in effect.
            await base.SetParametersAsync(parameters);
            // Snapshot of the list just assigned; null when Columns is null, which makes the next
            // supplied Columns count as changed.
            _lastColumns = Columns?.ToArray();
        }

        /// <summary>
        /// Sequence numbers passed to the builder are fixed per source location, so Blazor can
        /// match frames between renders; they only have to be unique and increasing within this
        /// method and each fragment, which is why some numbers are skipped.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The provider receives only the AssetId and calls ChildContent with the matching
            // context, so every cell below sees the same context object for this asset.
            builder.OpenComponent<AssetHoldingsEntryContextProvider>(0);
            builder.AddComponentParameter(1, "AssetId", AssetHoldingsEntry.AssetId);
            builder.AddAttribute(2, "ChildContent", (RenderFragment<AssetHoldingsEntryContext>)(context => rowBuilder =>
            {
                // Every column produces exactly one td even when its content is empty, keeping
                // each cell aligned with the table header.
                foreach (var column in Columns)
                {
                    rowBuilder.OpenElement(3, "td");
                    rowBuilder.AddAttribute(4, "class", column.CellClasses);
                    // Keying each cell by its column object lets Blazor move existing cells when
                    // columns are reordered instead of rebuilding them by position.
                    rowBuilder.SetKey(column);

                    // No default branch: a column type not listed here yields an empty td.
                    switch (column.Type)
                    {
                        case AssetBreakdownColumnType.Asset:
                            RenderAssetCell(rowBuilder, column, context);
                            break;
                        case AssetBreakdownColumnType.Allocation:
                            RenderAllocationCell(rowBuilder, column);
                            break;
                        case AssetBreakdownColumnType.Price:
                            RenderPriceCell(rowBuilder, column);
                            break;
                        case AssetBreakdownColumnType.TwentyFourHourChange:
                            RenderDailyChangeCell(rowBuilder, column, context);
                            break;
                        case AssetBreakdownColumnType.CostBasis:
                            RenderCostBasisCell(rowBuilder, column, context);
                            break;
                        case AssetBreakdownColumnType.MarketValue:
                            RenderMarketValueCell(rowBuilder, column);
                            break;
                        case AssetBreakdownColumnType.UnrealizedReturn:
                            RenderUnrealizedReturnCell(rowBuilder, column, context);
                            break;
                        case AssetBreakdownColumnType.Last7:
                            RenderSparklineCell(rowBuilder, column, context);
                            break;
                        case AssetBreakdownColumnType.TradingView:
                            RenderTradingViewCell(rowBuilder, column, context);
                            break;
                    }

                    rowBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns null for a missing value, letting callers show their own fallback; otherwise
        /// formats in the individual's culture with two decimal places.
        /// </summary>
        private string? FormatCurrency(double? value) =>
            value?.ToLocalCurrency(IndividualState.Value.CultureInfo, 2);

        /// <summary>
        /// First cell: asset icon and held amount, with skeletons until the context has loaded the
        /// asset, followed by an optional warning and a hover link.
        /// </summary>
        private void RenderAssetCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column, AssetHoldingsEntryContext context)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", column.InnerClasses + " flex items-center gap-x-2.5");

            // Both the context and its Asset may be missing while the provider is still loading,
            // so either case falls through to the placeholders.
            if (context?.Asset is not null)
            {
                builder.OpenComponent<AssetIcon>(7);
                builder.AddComponentParameter(8, "Placement", (Placement?)Placement.Right);
                builder.AddComponentParameter(9, "Asset", context.Asset);
                builder.AddComponentParameter(10, "WrapperClass", "h-8 md:h-6 w-8 md:w-6 rounded-full object-contain flex-shrink-0");
                builder.CloseComponent();

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", GrayedOutTextClass + " overflow-auto");

                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "truncate whitespace-nowrap");
                builder.AddContent(16, AmountString(context.Asset));
                builder.CloseElement();

                // Market value under the amount, hidden from the md breakpoint up, where the
                // dedicated market value column is shown instead.
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "md:hidden text-gray-700");
                builder.AddContent(20, FormatCurrency(AssetHoldingsEntry.MarketValue));
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<Skeleton>(21);
                builder.AddComponentParameter(22, "SkeletonType", SkeletonType.Circle);
                builder.AddComponentParameter(23, "Height", "h-6");
                builder.AddComponentParameter(24, "Width", "w-6");
                builder.CloseComponent();

                builder.OpenComponent<Skeleton>(26);
                builder.AddComponentParameter(27, "SkeletonType", SkeletonType.Text);
                builder.AddComponentParameter(28, "Height", "h-3.5");
                builder.AddComponentParameter(29, "Width", "w-28");
                builder.CloseComponent();
            }

            // The negative-balance warning is independent of asset loading and can appear next to
            // the skeletons.
            if (NegativeEndingBalance)
            {
                builder.OpenComponent<NegativeBalanceWarning>(30);
                builder.AddComponentParameter(31, "AssetHoldingsEntry", AssetHoldingsEntry);
                builder.AddComponentParameter(32, "Context", context);
                builder.CloseComponent();
            }

            // Link to the asset balance report, fully transparent until the enclosing group
            // element is hovered; it opens in the same tab.
            builder.OpenComponent<Tooltip>(33);
            builder.AddComponentParameter(34, "Placement", (Placement?)Placement.Top);
            builder.AddComponentParameter(35, "WrapperClass", "transition-opacity duration-200 opacity-0 group-hover:opacity-100");
            builder.AddComponentParameter(36, "Content", "Go to Asset Balance Report");
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<IconButton>(38);
                tooltipBuilder.AddComponentParameter(39, "Size", (Size?)Size.Small);
                tooltipBuilder.AddComponentParameter(40, "DisplayType", (DisplayType?)DisplayType.Tertiary);
                tooltipBuilder.AddComponentParameter(41, "Icon", IconType.ArrowUpRight);
                tooltipBuilder.AddComponentParameter(42, "Link", BalanceReportUrl);
                tooltipBuilder.AddComponentParameter(43, "Target", Target.Self);
                tooltipBuilder.AddComponentParameter(44, "DisableBackground", true);
                tooltipBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Allocation appears twice: as a progress bar and as the text from
        /// AllocationPercentString.
        /// </summary>
        private void RenderAllocationCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column)
        {
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", column.InnerClasses + " flex items-center gap-x-2");

            builder.OpenComponent<ProgressBar>(47);
            builder.AddComponentParameter(48, "Class", "min-w-[100px] w-full");
            // Allocation is scaled by 100 and truncated toward zero for the bar, so 0.257 gives
            // 25.7 and then 25; the text label is formatted separately and may show more
            // precision.
            builder.AddComponentParameter(49, "Progress", (int)(AssetHoldingsEntry.Allocation * 100d));
            builder.AddComponentParameter(50, "Size", Size.Medium);
            builder.AddComponentParameter(51, "Rounded", true);
            builder.AddComponentParameter(52, "BackgroundColorClass", "bg-gray-400");
            builder.CloseComponent();

            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "whitespace-nowrap");
            builder.AddContent(56, AllocationPercentString);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Shows the latest price, or a fixed "unknown price" label when UnknownPrice is set.
        /// </summary>
        private void RenderPriceCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column)
        {
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", column.InnerClasses + " flex justify-end");

            if (UnknownPrice)
            {
                builder.AddMarkupContent(59, "<span class=\"flex flex-row items-center justify-items-end gap-x-0.5 text-gray-700 whitespace-nowrap\">\n    unknown price\n</span>");
            }
            else
            {
                builder.OpenElement(60, "span");
                builder.AddAttribute(61, "class", GrayedOutTextClass + " truncate");
                builder.AddContent(62, FormatCurrency(AssetHoldingsEntry.LatestPrice));
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Three outcomes: a dash for an unknown price, the coloured percentage once the daily
        /// change has loaded with a value, or a skeleton while it is loading. Any other
        /// combination, such as loaded with no value or a null context, leaves the cell empty.
        /// </summary>
        private void RenderDailyChangeCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column, AssetHoldingsEntryContext context)
        {
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", column.InnerClasses + " flex justify-end");

            if (UnknownPrice)
            {
                builder.AddMarkupContent(65, "<span>-</span>");
            }
            else if (AssetHoldingsEntry.LatestPrice.HasValue
                     && context?.DailyChangeLoadingValue == LoadingValue.Loaded
                     && context.DailyChange.HasValue)
            {
                builder.OpenElement(66, "span");
                builder.AddAttribute(67, "class", PercentTextColor(context.DailyChange.Value) + " " + GrayedOutTextClass + " truncate");
                builder.AddContent(68, PercentText(context.DailyChange.Value));
                builder.CloseElement();
            }
            else if (context?.DailyChangeLoadingValue == LoadingValue.Loading)
            {
                builder.OpenComponent<Skeleton>(69);
                builder.AddComponentParameter(70, "SkeletonType", SkeletonType.Text);
                builder.AddComponentParameter(71, "Height", "h-3.5");
                builder.AddComponentParameter(72, "Width", "w-12");
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Cost basis total with optional warning icons, plus a per-coin line carrying a breakdown
        /// tooltip when ShowCostBasisPerCoin allows it.
        /// </summary>
        private void RenderCostBasisCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column, AssetHoldingsEntryContext context)
        {
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", column.InnerClasses + " flex justify-end md:items-center flex-col md:flex-row gap-x-1.5");

            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "flex items-center justify-end gap-x-1.5");

            // Context is dereferenced directly here, so this cell expects the provider to have
            // supplied a context.
            if (context.HasMissingBasis)
            {
                builder.OpenComponent<MissingCostBasisWarning>(77);
                builder.AddComponentParameter(78, "AssetHoldingsEntry", AssetHoldingsEntry);
                builder.AddComponentParameter(79, "Context", context);
                builder.CloseComponent();
            }

            // The multi-platform warning also receives the column type, because the same component
            // is rendered in the unrealized return column.
            if (AssetHoldingsEntry.Warnings.Contains(AssetHoldingsWarning.AssetHeldOnMultiplePlatforms))
            {
                builder.OpenComponent<MultiPlatformWarning>(80);
                builder.AddComponentParameter(81, "ColumType", column.Type);
                builder.AddComponentParameter(82, "AssetHoldingsEntry", AssetHoldingsEntry);
                builder.AddComponentParameter(83, "Context", context);
                builder.CloseComponent();
            }

            builder.OpenElement(84, "div");
            builder.AddContent(85, CostBasisFormatted);
            builder.CloseElement();

            builder.CloseElement();

            // A null context counts as not all accounts selected.
            if (ShowCostBasisPerCoin(context?.AllAccountsSelected ?? false))
            {
                builder.OpenComponent<Tooltip>(86);
                builder.AddComponentParameter(87, "Placement", (Placement?)Placement.Top);
                // The breakdown uses sequence numbers 89 to 127 inside RenderCostBasisBreakdown,
                // so the numbering here resumes at 128 to keep each source location distinct.
                builder.AddAttribute(88, "ContentRenderFragment", (RenderFragment)(tooltipBuilder => RenderCostBasisBreakdown(tooltipBuilder, context)));
                builder.AddAttribute(128, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenElement(129, "span");
                    tooltipBuilder.AddAttribute(130, "class", "text-gray-700 text-end max-w-[25rem] truncate");
                    tooltipBuilder.AddContent(131, FormatCurrency(AssetHoldingsEntry.CostBasisPerCoin));
                    tooltipBuilder.AddContent(132, " per ");
                    tooltipBuilder.AddContent(133, context?.Asset?.TickerSymbol);
                    tooltipBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Tooltip body explaining the per-coin figure: total cost basis, calculated balance, the
        /// amount with known cost basis, and the resulting per-coin value with its formula and a
        /// help link.
        /// </summary>
        private void RenderCostBasisBreakdown(RenderTreeBuilder builder, AssetHoldingsEntryContext context)
        {
            // The ticker may be null while the asset is loading, which only leaves a gap in the
            // labels, since string concatenation treats null as empty.
            var tickerSymbol = context?.Asset?.TickerSymbol;

            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "w-full md:w-[300px] whitespace-normal text-left");

            builder.OpenComponent<BreakdownRecord>(91);
            builder.AddComponentParameter(92, "Label", "Cost basis breakdown");
            builder.AddComponentParameter(93, "WrapperClass", "my-0 text-md text-gray-950");
            builder.CloseComponent();

            builder.AddMarkupContent(94, "<hr class=\"h-px my-1.5 bg-gray-200 border-0\">");

            builder.OpenComponent<BreakdownRecord>(95);
            builder.AddComponentParameter(96, "Label", "Total cost basis:");
            builder.AddComponentParameter(97, "Value", CostBasisFormatted);
            builder.CloseComponent();

            builder.OpenComponent<BreakdownRecord>(99);
            builder.AddComponentParameter(100, "Label", "Calculated " + tickerSymbol + " balance:");
            builder.AddComponentParameter(101, "Value", AmountString(null));
            builder.CloseComponent();

            builder.OpenComponent<BreakdownRecord>(103);
            builder.AddComponentParameter(104, "Label", tickerSymbol + " with known cost basis:");
            // The pool amount is rounded with 8 places and MidpointRounding.ToEven before
            // formatting. The pattern "#,0.00######" always shows at least two and at most eight
            // decimals with group separators, so 1234.5 prints as "1,234.50" in an en-US culture.
            // A null amount leaves the value null.
            builder.AddComponentParameter(105, "Value", AssetHoldingsEntry.CurrentAssetPoolAmount?
                .RoundValue(8, MidpointRounding.ToEven)
                .ToString("#,0.00######", IndividualState.Value.CultureInfo));
            builder.CloseComponent();

            builder.AddMarkupContent(106, "<hr class=\"h-px my-1.5 bg-gray-200 border-0\">");

            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "my-1");

            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "class", "flex gap-x-1");

            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "class", "text-base text-gray-950");
            builder.AddMarkupContent(113, "Cost basis per ");
            builder.AddContent(114, tickerSymbol);
            builder.AddMarkupContent(115, ":");
            builder.CloseElement();

            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "text-base text-gray-950");
            builder.AddContent(119, FormatCurrency(AssetHoldingsEntry.CostBasisPerCoin));
            builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent(121, "<div>\n    (total cost basis / known cost basis amount)\n</div>");

            builder.OpenElement(122, "div");
            builder.OpenComponent<TextLink>(123);
            builder.AddComponentParameter(124, "Href", CostBasisHelpUrl);
            builder.AddComponentParameter(125, "Target", Target.Blank);
            builder.AddAttribute(126, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.AddMarkupContent(127, "How is this calculated?");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// A dash replaces the value when the price is unknown, the ending balance is negative, or
        /// MarketValue itself is null.
        /// </summary>
        private void RenderMarketValueCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column)
        {
            builder.OpenElement(134, "div");
            builder.AddAttribute(135, "class", column.InnerClasses + " text-end truncate");

            if (UnknownPrice || NegativeEndingBalance)
            {
                builder.AddMarkupContent(136, "<span>-</span>");
            }
            else
            {
                builder.AddContent(137, FormatCurrency(AssetHoldingsEntry.MarketValue) ?? "-");
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Shows the unrealized return only when it has a value, the price is known and the ending
        /// balance is not negative; otherwise a dash.
        /// </summary>
        private void RenderUnrealizedReturnCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column, AssetHoldingsEntryContext context)
        {
            builder.OpenElement(138, "div");
            builder.AddAttribute(139, "class", column.InnerClasses + " flex md:items-center justify-end gap-x-1.5");

            if (AssetHoldingsEntry.UnrealizedReturn.HasValue && !UnknownPrice && !NegativeEndingBalance)
            {
                if (AssetHoldingsEntry.Warnings.Contains(AssetHoldingsWarning.AssetHeldOnMultiplePlatforms))
                {
                    builder.OpenComponent<MultiPlatformWarning>(140);
                    builder.AddComponentParameter(141, "ColumType", column.Type);
                    builder.AddComponentParameter(142, "AssetHoldingsEntry", AssetHoldingsEntry);
                    builder.AddComponentParameter(143, "Context", context);
                    builder.CloseComponent();
                }

                builder.OpenElement(144, "div");
                // GetValueOrDefault cannot hit the default here, because the enclosing condition
                // already requires HasValue.
                builder.AddAttribute(145, "class", PercentTextColor(AssetHoldingsEntry.UnrealizedReturn.GetValueOrDefault()) + " " + GrayedOutTextClass + " max-w-[6rem] xl:max-w-[8rem] truncate");
                builder.AddContent(146, FormatCurrency(AssetHoldingsEntry.UnrealizedReturn));
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(147, "<span>-</span>");
            }

            builder.CloseElement();
        }

        /// <summary>
        /// The sparkline is omitted for an unknown price, but the empty div still keeps the cell's
        /// layout classes.
        /// </summary>
        private void RenderSparklineCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column, AssetHoldingsEntryContext context)
        {
            builder.OpenElement(148, "div");
            builder.AddAttribute(149, "class", column.InnerClasses + " flex justify-end");

            if (!UnknownPrice)
            {
                builder.OpenComponent<Sparkline>(150);
                builder.AddComponentParameter(151, "AssetSparkline", context.Sparkline);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Chart shortcut shown only for a known price and a loaded, non-NFT asset that has a Rank
        /// value; otherwise the cell stays empty.
        /// </summary>
        private void RenderTradingViewCell(RenderTreeBuilder builder, AssetBreakdownTableColumn column, AssetHoldingsEntryContext context)
        {
            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", column.InnerClasses + " flex justify-end");

            var asset = context?.Asset;
            if (!UnknownPrice && asset is not null && !asset.IsNft && asset.Rank.HasValue)
            {
                // The symbol is the ticker followed by "USD", so a ticker of ETH produces the path
                // segment ETHUSD.
                var link = "https://www.tradingview.com/symbols/" + asset.TickerSymbol + "USD?aff_id=" + TradingViewAffiliateId + "&exchange=CRYPTO";

                builder.OpenComponent<Tooltip>(154);
                builder.AddComponentParameter(155, "Placement", (Placement?)Placement.Left);
                builder.AddComponentParameter(156, "Content", "See live charts");
                builder.AddAttribute(157, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenComponent<IconButton>(158);
                    tooltipBuilder.AddComponentParameter(159, "Icon", IconType.ChartLine);
                    tooltipBuilder.AddComponentParameter(160, "DisplayType", (DisplayType?)DisplayType.Ghost);
                    tooltipBuilder.AddComponentParameter(161, "Link", link);
                    tooltipBuilder.AddComponentParameter(162, "Size", (Size?)Size.ExtraSmall);
                    tooltipBuilder.AddComponentParameter(163, "IconClass", "w-4.5 h-4.5 text-gray-950");
                    tooltipBuilder.AddComponentParameter(164, "StopPropagation", true);
                    tooltipBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }
    }
}
