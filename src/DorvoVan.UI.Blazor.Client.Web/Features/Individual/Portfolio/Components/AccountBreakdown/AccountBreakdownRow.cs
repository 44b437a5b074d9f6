/*
 * Renders one table row of an asset's per-account holdings breakdown, with one cell per configured
 * column showing the account, its allocation share, or its balance linked to the asset balance
 * report. The entry parameter supplies the account id, allocation and balance. The account is
 * looked up in the accounts store, its platform through IStateUtils, and the ticker symbol in the
 * assets store. Until the account is found, the account cell shows skeletons in the same shapes as
 * AccountBreakdownLoader, and a trailing filler cell pads wide tables exactly as in the loader.
 */
using System.Collections.Generic;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Progress;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using FluentValidation.TestHelper;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using System;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Services;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdownTable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdown;

public class AccountBreakdownRow : ComponentBase
{
    #region Inject
    [Inject] public required IState<AccountsState> AccountsState { get; set; }
    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    /// <summary>
    /// Supplies the CultureInfo used to format the balance, so digit grouping and decimal marks
    /// follow the user's culture.
    /// </summary>
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IStateUtils StateUtils { get; set; }
    #endregion

    #region Parameters
    /// <summary>
    /// The breakdown line for one account: PlatformAccountId, Allocation as a fraction of the whole
    /// (0.25 shows as 25%), and CalculatedBalance.
    /// </summary>
    [Parameter] public required AssetHoldingsBreakdownEntry AssetHoldingsBreakdownEntry { get; set; }
    [Parameter] public required IList<AccountBreakdownTableColumn> Columns { get; set; }
    [Parameter] public required int Colspan { get; set; }
    /// <summary>
    /// Asset whose breakdown is shown; used for the ticker symbol and the report link, and may be
    /// null.
    /// </summary>
    [Parameter] public string? AssetId { get; set; }
    #endregion

    #region Properties
    /// <summary>
    /// Looks the account up by PlatformAccountId; it is null while the accounts store lacks it,
    /// which switches the account cell to skeletons. Re-evaluated on every access.
    /// </summary>
    private Account? Account => AccountsState.Value.Accounts.GetValueOrDefault(AssetHoldingsBreakdownEntry.PlatformAccountId);

    /// <summary>
    /// Resolved from the account's own Id rather than the entry's id, and only once the account is
    /// present.
    /// </summary>
    private Platform? Platform => Account is not null ? StateUtils.GetPlatformForAccount(Account.Id) : null;

    /// <summary>
    /// Whole-percent label truncated toward zero, with a "&lt; 1%" label for shares strictly
    /// between 0 and 1 percent so tiny holdings do not read as 0%.
    /// </summary>
    private string AllocationPercentString
    {
        get
        {
            var convertedValue = AssetHoldingsBreakdownEntry.Allocation * 100;

            // True when the percentage is at least 1 or not above 0. For example, 0.257 becomes
            // 25.7 and rounds toward zero to "25%", and 0 gives "0%". By contrast, 0.004 becomes
            // 0.4 and falls through to "< 1%".
            if (!(convertedValue < 1) || !(convertedValue > 0))
            {
                return $"{Math.Round(convertedValue, MidpointRounding.ToZero):0}%";
            }

            return "< 1%";
        }
    }

    /// <summary>
    /// Columns the filler cell would span, clamped at zero: Colspan 5 with 3 columns gives 2, and
    /// Colspan 2 with 3 columns gives 0.
    /// </summary>
    private int ExtraColumns
    {
        get
        {
            var value = Colspan - Columns.Count;
            return value > 0 ? value : 0;
        }
    }

    /// <summary>
    /// Empty when the asset lookup returns null, which leaves the balance text ending in a space.
    /// </summary>
    private string TickerSymbol => AssetsState.Value.GetAsset(AssetId)?.TickerSymbol ?? string.Empty;

    /// <summary>
    /// RoundValue is called with 8 and ToEven before formatting. The pattern groups thousands and
    /// keeps at least 2 and at most 8 decimals, so 1234.5 prints as 1,234.50 in an English culture
    /// and 0.123456789 as 0.12345679.
    /// </summary>
    private string CalculatedBalanceString => $"{AssetHoldingsBreakdownEntry.CalculatedBalance.RoundValue(8, MidpointRounding.ToEven).ToString("#,0.00######", IndividualState.Value.CultureInfo)} {TickerSymbol}";

    /// <summary>
    /// Deep link into the balance report that preselects this asset and account. Both ids are
    /// inserted as-is, so a null AssetId leaves InitialAssetId empty.
    /// </summary>
    private string BalanceReportUrl => $"/individual/asset-balance-report?InitialAssetId={AssetId}&InitialAccountId={AssetHoldingsBreakdownEntry.PlatformAccountId}";
    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Each column yields exactly one td keyed by its column record, as in
        // AccountBreakdownLoader, so loading and loaded rows keep the same cell count.
        foreach (var column in Columns)
        {
            {
                __builder.OpenElement(0, "td");
                __builder.AddAttribute(1, "class", column.CellClasses);
                __builder.SetKey(column);
                switch (column.Type)
                {
                    case AccountBreakdownColumnType.Account:
                        {
                            __builder.OpenElement(2, "div");
                            __builder.AddAttribute(3, "class", $"{column.InnerClasses} flex items-center gap-x-2.5");
                            if (Account is not null)
                            {
                                // Uses the platform image when an icon URL exists, otherwise a
                                // generic wallet icon in a same-sized circle. Platform is non-null
                                // inside the image branch because the null-conditional check
                                // passed.
                                if (Platform?.IconUrl is not null)
                                {
                                    __builder.OpenElement(4, "img");
                                    __builder.AddAttribute(5, "class", "h-4 md:h-6 w-4 md:w-6 rounded-full object-contain flex-shrink-0");
                                    __builder.AddAttribute(6, "src", Platform.IconUrl);
                                    __builder.AddAttribute(7, "alt", Platform.Name);
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(8, "div");
                                    __builder.AddAttribute(9, "class", "flex items-center justify-center h-4 md:h-6 w-4 md:w-6 rounded-full object-contain flex-shrink-0");
                                    __builder.OpenComponent<Icon>(10);
                                    __builder.AddComponentParameter(11, "Type", IconType.Wallet);
                                    __builder.AddComponentParameter(12, "Size", (Size?)Size.Large);
                                    __builder.CloseComponent();
                                    __builder.CloseElement();
                                }
                                __builder.OpenElement(13, "div");
                                __builder.AddAttribute(14, "class", "overflow-auto");
                                // The inner div truncates long account names to one line inside a
                                // scrollable wrapper instead of widening the column.
                                __builder.OpenElement(15, "div");
                                __builder.AddAttribute(16, "class", "truncate whitespace-nowrap");
                                __builder.AddContent(17, Account.Name);
                                __builder.CloseElement();
                                __builder.CloseElement();
                            }
                            else
                            {
                                // Account not in the store yet: the same circle-plus-text skeleton
                                // as the loader row.
                                __builder.OpenComponent<Skeleton>(18);
                                __builder.AddComponentParameter(19, "SkeletonType", DorvoVan.UI.Blazor.Components.Enums.SkeletonType.Circular);
                                __builder.AddComponentParameter(20, "Height", "h-6");
                                __builder.AddComponentParameter(21, "Width", "w-6");
                                __builder.CloseComponent();
                                __builder.AddMarkupContent(22, "\n                        ");
                                __builder.OpenComponent<Skeleton>(23);
                                __builder.AddComponentParameter(24, "SkeletonType", DorvoVan.UI.Blazor.Components.Enums.SkeletonType.Text);
                                __builder.AddComponentParameter(25, "Height", "h-3.5");
                                __builder.AddComponentParameter(26, "Width", "w-28");
                                __builder.CloseComponent();
                            }
                            __builder.CloseElement();
                            break;
                        }
                    case AccountBreakdownColumnType.Allocation:
                        {
                            __builder.OpenElement(27, "div");
                            __builder.AddAttribute(28, "class", $"{column.InnerClasses} flex items-center gap-x-2");
                            __builder.OpenComponent<ProgressBar>(29);
                            __builder.AddComponentParameter(30, "Class", "min-w-[55px] sm:min-w-[100px] w-full");
                            // The cast truncates, so an allocation of 0.257 passes 25; the label
                            // beside the bar uses AllocationPercentString.
                            __builder.AddComponentParameter(31, "Progress", (int)(AssetHoldingsBreakdownEntry.Allocation * 100));
                            __builder.AddComponentParameter(32, "Size", Size.Small);
                            __builder.AddComponentParameter(33, "Rounded", true);
                            __builder.AddComponentParameter(34, "ColorClass", "bg-success-600");
                            __builder.AddComponentParameter(35, "BackgroundColorClass", "bg-gray-400");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(36, "\n                    ");
                            __builder.OpenElement(37, "div");
                            __builder.AddAttribute(38, "class", "whitespace-nowrap");
                            __builder.AddContent(39, AllocationPercentString);
                            __builder.CloseElement();
                            __builder.CloseElement();
                            break;
                        }
                    case AccountBreakdownColumnType.CalculatedBalance:
                        {
                            __builder.OpenElement(40, "div");
                            __builder.AddAttribute(41, "class", $"{column.InnerClasses} text-end");
                            __builder.OpenComponent<TextLink>(42);
                            __builder.AddComponentParameter(43, "Href", BalanceReportUrl);
                            __builder.AddComponentParameter(44, "Underline", Underline.Hover);
                            __builder.AddComponentParameter(45, "Class", "!text-gray-950");
                            // The link text is the formatted balance followed by its ticker
                            // symbol.
                            __builder.AddComponentParameter(46, "ChildContent", (RenderFragment)((__builder2) => {
                                __builder2.AddContent(47, CalculatedBalanceString);
                            }
                            ));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            break;
                        }
                }
                __builder.CloseElement();
            }
        }

        {
            // Filler cell as in the loader: present only when more than three columns are spanned,
            // with colspan Colspan minus Columns.Count.
            if (Colspan > 3)
            {
                __builder.OpenElement(48, "td");
                __builder.AddAttribute(49, "class", "w-0");
                __builder.AddAttribute(50, "colspan", Colspan - Columns.Count);
                __builder.CloseElement();
            }
        }
    }
}
