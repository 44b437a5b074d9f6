/*
 * Renders the wallet-by-wallet breakdown of one asset as a single table row whose one cell spans
 * `Colspan` columns and holds a nested `Table` of breakdown entries. The entries and their loading
 * status come from the portfolio state's `AssetHoldingsBreakdowns`, looked up by `AssetId`. The
 * same three column definitions drive the header cells, each `AccountBreakdownRow` and the
 * `AccountBreakdownLoader` placeholder, so those parts stay aligned. A filler header cell takes up
 * whatever span `Colspan` leaves beyond those three columns.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdown;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Common.Table;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdownTable;

public class AccountBreakdownTable : StatefulComponent
{
    private const string EmptyStateMessage =
        "Error getting your account breakdown. Please contact support.";

    [Parameter]
    public int Colspan { get; set; } = 8;

    [Inject]
    public required IStateLoader<PortfolioState> PortfolioState { get; set; }

    [Parameter]
    public string? AssetId { get; set; }

    [Parameter]
    public bool ForceDisplay { get; set; }

    /// <summary>
    /// Resolves to null when `AssetId` is unset or the state has no breakdown under that id, and
    /// both dependent properties below fall back from there.
    /// </summary>
    private AssetHoldingsBreakdownModel? BreakdownModel => AssetId is not null && PortfolioState.Value.AssetHoldingsBreakdowns.TryGetValue(AssetId, out var model) ? model : null;

    /// <summary>
    /// Never null: a missing breakdown yields an empty list, so the table always receives an
    /// `Items` value.
    /// </summary>
    private IImmutableList<AssetHoldingsBreakdownEntry> DisplayBreakdownValues => BreakdownModel?.Entries ??
                                                                                  ImmutableList<AssetHoldingsBreakdownEntry>.Empty;

    /// <summary>
    /// False whenever the breakdown is missing or in any loading state other than `Loaded`.
    /// </summary>
    private bool ItemsLoaded => BreakdownModel?.LoadingValue == LoadingValue.Loaded;

    /// <summary>
    /// A new list is built on every access, so each caller gets fresh column objects and `Count` is
    /// always 3.
    /// </summary>
    private static IList<AccountBreakdownTableColumn> TableColumns => new List<AccountBreakdownTableColumn>
    {
        new AccountBreakdownTableColumn
        {
            Type = AccountBreakdownColumnType.Account,
            Name = "Wallet",
            CellClasses = "table-cell max-w-32 md:max-w-[15rem] md:w-60 2xl:max-w-[20rem] 2xl:w-80",
            InnerClasses = "text-start pl-2 md:pl-14 pr-2"
        },
        new AccountBreakdownTableColumn
        {
            Type = AccountBreakdownColumnType.Allocation,
            Name = "Allocation",
            CellClasses = "table-cell md:w-32",
            InnerClasses = "text-start md:pl-12 pr-2",
        },
        new AccountBreakdownTableColumn
        {
            Type = AccountBreakdownColumnType.CalculatedBalance,
            Name = "Calculated Balance",
            CellClasses = "table-cell md:w-52",
            InnerClasses = "text-end pr-2 md:pr-6 lg:pr-0"
        }
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tr");
        builder.AddAttribute(1, "class", "border-primary-400 border-0 md:border md:border-t-0");
        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "class", "border-primary-300 border-0 md:border-t block md:table-cell");
        builder.AddAttribute(4, "colspan", Colspan);

        builder.OpenComponent<Table<AssetHoldingsBreakdownEntry>>(5);
        builder.AddComponentParameter(6, "Class", "table-auto");
        builder.AddComponentParameter(7, "Items", DisplayBreakdownValues);
        builder.AddComponentParameter(8, "HeaderClass", "border-b h-12 bg-white sticky -top-7 md:-top-9 z-10");
        builder.AddComponentParameter(9, "BodyClass", "!border-t-0");
        builder.AddComponentParameter(10, "BodyRowClass", "h-12");
        // Asks the table for three placeholder rows at the bottom while `ItemsLoaded` is false.
        builder.AddComponentParameter(12, "FirstPagePlaceholderCount", 3);
        builder.AddComponentParameter(13, "PlaceholderPlacement", Placement.Bottom);
        builder.AddComponentParameter(14, "ItemsLoaded", ItemsLoaded);
        builder.AddComponentParameter(15, "Header", (RenderFragment)(header =>
        {
            foreach (var column in TableColumns)
            {
                header.OpenElement(16, "th");
                header.AddAttribute(17, "class", "!font-medium " + column.CellClasses);
                header.SetKey(column);
                header.OpenElement(18, "div");
                header.AddAttribute(19, "class", column.InnerClasses);
                header.AddContent(20, column.Name);
                header.CloseElement();
                header.CloseElement();
            }

            // With the default `Colspan` of 8, the three column headers are followed by one empty
            // header spanning 8 - 3 = 5 columns, so the header covers the full 8. At 4 or below no
            // filler cell is emitted.
            if (Colspan > 4)
            {
                header.OpenElement(21, "th");
                header.AddAttribute(22, "class", "w-0");
                header.AddAttribute(23, "colspan", Colspan - TableColumns.Count);
                header.CloseElement();
            }
        }));
        // Each entry gets its own `AccountBreakdownRow`, which receives the same columns,
        // `Colspan` and `AssetId` as the header so its cells line up.
        builder.AddComponentParameter(24, "RowTemplate", (RenderFragment<AssetHoldingsBreakdownEntry>)(entry => row =>
        {
            row.OpenComponent<AccountBreakdownRow>(25);
            row.AddComponentParameter(26, "AssetHoldingsBreakdownEntry", entry);
            row.AddComponentParameter(27, "Columns", TableColumns);
            row.AddComponentParameter(28, "Colspan", Colspan);
            row.AddComponentParameter(29, "AssetId", AssetId);
            row.CloseComponent();
        }));
        builder.AddComponentParameter(30, "Placeholder", (RenderFragment)(loader =>
        {
            loader.OpenComponent<AccountBreakdownLoader>(31);
            loader.AddComponentParameter(32, "Columns", TableColumns);
            loader.AddComponentParameter(33, "Colspan", Colspan);
            loader.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
