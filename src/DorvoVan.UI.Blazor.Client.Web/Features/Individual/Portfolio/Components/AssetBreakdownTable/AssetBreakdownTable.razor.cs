/*
 * Renders the portfolio's asset holdings section from store state. It reads portfolio, platform,
 * account and user state through injected loaders, and it changes that state only by dispatching
 * Fluxor actions. The section holds a header with the asset and account filters, an optional NFT
 * notice, a graphic shown only on narrow screens, the holdings table, and then the paging controls
 * or an empty state. Paging starts with a "See All" button, which requests the next page and
 * dispatches a visibility action. While show-all mode is on and more items remain, an intersection
 * observer at the bottom asks for further pages of 25. Clicking a row requests that asset's
 * breakdown if needed, then opens a fullscreen modal on narrow windows or toggles an inline
 * expansion when all accounts are selected.
 */
using DorvoVan.UI.Blazor.Components.Common.Table;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Modals.AssetBreakdownDetailsModal;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Canny;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.CloseAsset;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.ExpandAsset;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SetTableVisibility;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using TextLink = DorvoVan.UI.Blazor.Components.Common.Typography.TextLink;
using IconButton = DorvoVan.UI.Blazor.Components.Common.Buttons.IconButton;
using Button = DorvoVan.UI.Blazor.Components.Common.Buttons.Button;
using IntersectionObserver = DorvoVan.UI.Blazor.Components.Common.IntersectionObserver.IntersectionObserver;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;

public class AssetBreakdownTable : StatefulComponent
{
    [Inject] public required IStateLoader<PortfolioState> PortfolioState { get; set; }

    [Inject] public required IStateLoader<PlatformsState> PlatformsState { get; set; }
    
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Inject] public required IWindowService WindowService { get; set; }

    [Inject] public required IModalService ModalService { get; set; }

    [Inject] public required IDispatcher Dispatcher { get; set; }

    [Inject] public required ICannyService CannyService { get; set; }

    [Inject] public required IStateLoader<UserState> UserState { get; set; }

    [Inject] public required NavigationManager Navigator { get; set; }

    /// <summary>
    /// Expression-bodied, so each access builds a fresh list of ten column definitions; the header,
    /// every row and the loader each receive their own instance. List order sets the header order
    /// and the order the rows and loader are given.
    /// </summary>
    private static IList<AssetBreakdownTableColumn> TableColumns => new List<AssetBreakdownTableColumn>
    {
        new()
        {
            // Two entries share the Asset type and take turns through responsive classes: this one
            // shows from the md breakpoint up, and the next, "Asset & Holdings", shows only below
            // md, so one asset column is visible at a time.
            Type = AssetBreakdownColumnType.Asset,
            Name = "Asset",
            CellClasses = "hidden md:table-cell md:max-w-[15rem] md:w-60 2xl:max-w-[20rem] 2xl:w-80",
            InnerClasses = "text-start pl-6 pr-2"
        },
        new()
        {
            Type = AssetBreakdownColumnType.Asset,
            Name = "Asset & Holdings",
            CellClasses = "table-cell md:hidden max-w-[164px]",
            InnerClasses = "text-start pl-4 md:pl-6 pr-2 "
        },
        new()
        {
            Type = AssetBreakdownColumnType.Allocation,
            Name = "Allocation",
            CellClasses = "hidden lg:table-cell w-[10rem]",
            InnerClasses = "text-start pr-2"
        },
        new()
        {
            Type = AssetBreakdownColumnType.Price,
            Name = "Price",
            CellClasses = "hidden md:table-cell md:max-w-[6rem] md:w-24",
            InnerClasses = "text-end md:max-w-[6rem] md:w-24 truncate"
        },
        new()
        {
            Type = AssetBreakdownColumnType.TwentyFourHourChange,
            Name = "24h %",
            CellClasses = "hidden md:table-cell md:max-w-[5rem] md:w-20",
            InnerClasses = "text-end md:max-w-[5rem] md:w-20 truncate"
        },
        new()
        {
            Type = AssetBreakdownColumnType.CostBasis,
            Name = "Cost Basis",
            CellClasses = "max-w-[164px] md:max-w-[15rem]",
            InnerClasses = "text-end pr-6 md:pr-1.5 md:pl-8 whitespace-nowrap ",
            TooltipText = "Original purchase price of assets based on your imported data."
        },
        new()
        {
            Type = AssetBreakdownColumnType.MarketValue,
            Name = "Market Value",
            CellClasses = "hidden md:table-cell md:max-w-[8rem] md:w-32",
            InnerClasses = "text-end md:pr-6 lg:pr-0",
            TooltipText = "The value of your assets based on current prices."
        },
        new()
        {
            Type = AssetBreakdownColumnType.UnrealizedReturn,
            Name = "Unrealized Return",
            CellClasses = "hidden lg:table-cell md:max-w-[10rem] md:w-40",
            InnerClasses = "text-end",
            TooltipText = "The difference between market value and your total cost basis."
        },
        new()
        {
            Type = AssetBreakdownColumnType.Last7,
            Name = "Last 7 days",
            CellClasses = "hidden lg:table-cell w-48",
            InnerClasses = "text-end pr-6 pl-2"
        },
        new()
        {
            Type = AssetBreakdownColumnType.TradingView,
            Name = "LT",
            CellClasses = "hidden lg:table-cell w-8",
            InnerClasses = "border-r border-gray-200 rounded mr-6"
        }
    };

    /// <summary>
    /// Unless AllAccountsSelected is true, the message names the selected account, looked up with
    /// GetSelectedAccount against the accounts state. If no account is found, the ?. leaves the
    /// name empty in the text.
    /// </summary>
    private string EmptyStateMessage =>
        PortfolioState.Value.AssetHoldings?.AllAccountsSelected != true
            ? $"Based on your imported transaction data, your {PortfolioState.Value.AssetHoldings.GetSelectedAccount(AccountsState.Value)?.Name} account has no current crypto holdings. If this is unexpected, please re-sync your transactions."
            : $"Based on your imported transaction data, you have no current crypto holdings. If this is unexpected, please re-sync your transactions.";

    /// <summary>
    /// Four static image paths, drawn as overlapping round avatars in the NFT notice; a new array
    /// is built on each access.
    /// </summary>
    private static string?[] NftIconUrls => new[]
    {
        "/assets/individual/portfolio/hashmask.png",
        "/assets/individual/portfolio/fidenza.png",
        "/assets/individual/portfolio/squiggle.png",
        "/assets/individual/portfolio/cryptopunk.png"
    };

    /// <summary>
    /// Ten columns give 9. That matches the header, which renders nine th cells because it skips
    /// the TradingView column; the value is passed to each expanded AccountBreakdownTable.
    /// </summary>
    private int Colspan => TableColumns.Count - 1;

    /// <summary>
    /// The page request is dispatched first and the visibility action second, both from the same
    /// click. The button that calls this renders only while ShowingAllAssets is not true and fewer
    /// entries than TotalItemCount are held.
    /// </summary>
    private void ShowAllAssets()
    {
        LoadNextPage();
        
        Dispatcher.Dispatch(new SetTableVisibilityAction { Value = true });
    }

    /// <summary>
    /// Bound to the table's OnItemClicked, so it runs for each row click with that row's entry.
    /// </summary>
    private async Task OpenBreakdownDetails(AssetHoldingsEntry assetBreakdownValue)
    {
        // The breakdown is requested when the store has no entry for this asset id, or when its
        // entry is still Unloaded. Any other loading value skips the dispatch, so repeat clicks do
        // not send the request again.
        if (
            !PortfolioState.Value.AssetHoldingsBreakdowns.TryGetValue(
                assetBreakdownValue.AssetId!,
                out var state
            ) || state.LoadingValue == LoadingValue.Unloaded
        )
        {
            Dispatcher.Dispatch(new LoadAssetHoldingsBreakdownRequestAction(assetBreakdownValue.AssetId!));
        }

        // A null measurement falls back to int.MaxValue in the check below, which sends the click
        // down the wide-window path.
        var windowMeasurements = await WindowService.GetWindowMeasurements(true);

        // For example, a width of 767 opens the modal, while 768 or a missing measurement goes on
        // to the inline expand branch.
        if ((windowMeasurements?.Width ?? int.MaxValue) < 768) // md breakpoint does not include end of range.
        {
            var parameters = new AssetBreakdownDetailsModalParameters
            {
                AssetHoldingsEntry = assetBreakdownValue
            };

            // Fullscreen with no close button and transform transitions in both directions over
            // the 500 duration; the modal itself must offer a way to close.
            var options = new ModalOptions
            {
                Fullscreen = true,
                HideCloseButton = true,
                AnimationDuration = AnimationDuration.Duration500,
                TransitionInMode = TransitionMode.Transform,
                TransitionOutMode = TransitionMode.Transform
            };

           // Awaited so the click handler finishes only when the modal closes; the bool result is
           // not used.
           await ModalService.Show<AssetBreakdownDetailsModal, AssetBreakdownDetailsModalParameters, bool>(
                parameters,
                options
            );
        }
        else if (PortfolioState.Value.AssetHoldings.SelectedAccountId == AssetHoldings.AllAccountsOption)
        {
            // A missing entry or false counts as collapsed and dispatches ExpandAssetAction; only
            // a stored true dispatches CloseAssetAction.
            if (PortfolioState.Value.ExpandedByAssetId.TryGetValue(assetBreakdownValue.AssetId!, out var loaded) &&
                loaded)
            {
                Dispatcher.Dispatch(new CloseAssetAction(assetBreakdownValue.AssetId!));
            }
            else
            {
                Dispatcher.Dispatch(new ExpandAssetAction(assetBreakdownValue.AssetId!));
            }
        }
    }

    /// <summary>
    /// Called from the "See All" path and from the intersection observer, so a single request shape
    /// serves both.
    /// </summary>
    private void LoadNextPage()
    {
        if (PortfolioState.Value.AssetHoldings.Entries.Count > PortfolioState.Value.AssetHoldings.TotalItemCount)
        {
            return;
        }

        // ClearItems false asks for the new page to be added to the current entries. The asset and
        // account filters and the start index all come from the current state, with a fixed page
        // size of 25.
        Dispatcher.Dispatch(new LoadAssetHoldingsRequestAction
        {
            Asset = PortfolioState.Value.AssetHoldings.SelectedAsset,
            PlatformAccountId = PortfolioState.Value.AssetHoldings.SelectedAccountId,
            ClearItems = false,

            StartIndex = PortfolioState.Value.AssetHoldings.StartIndex, ItemCount = 25
        });
    }

    /// <summary>
    /// Wraps LoadNextPage in an EventCallback bound to this component, so the observer's callback
    /// runs as a component event.
    /// </summary>
    private EventCallback IntersectionHandler => EventCallback.Factory.Create(this, LoadNextPage);

    /// <summary>
    /// Hand-written render tree. Each sequence number is a fixed literal tied to its source
    /// position, so Blazor's diff can match frames between renders. Elements built in loops reuse
    /// the same numbers and set keys to tell the repeated siblings apart.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "mt-8");

        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "flex items-center justify-between");

        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "flex items-center text-2xl font-semibold text-gray-950");
        __builder.AddMarkupContent(6, "\n            Assets\n            ");
        __builder.OpenComponent<AssetBreakdownTableAssetFilter>(7);
        __builder.CloseComponent();
        __builder.CloseElement();

        // The account filter waits until both accounts and platforms have finished loading, and
        // before that it is left out of the header.
        if (AccountsState.Value.LoadingValue == LoadingValue.Loaded && PlatformsState.Value.LoadingValue == LoadingValue.Loaded)
        {
            __builder.OpenComponent<AssetBreakdownTableAccountFilter>(8);
            __builder.CloseComponent();
        }

        __builder.CloseElement();

        // The `?.` with `== true` shows the notice only when the flag is true; false or a missing
        // state hides it.
        if (PortfolioState.Value?.NftAlertVisible == true)
        {
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "border-solid border rounded border-primary-300 bg-primary-100 px-5 pt-3 pb-4.5 mt-6");

            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "text-gray-950 flex items-center");

            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "flex flex-shrink-0 items-center -space-x-3.5 mr-2");

            // Each icon is keyed by its URL. The four paths are distinct, so the keys are unique
            // among these siblings.
            foreach (var iconUrl in NftIconUrls)
            {
                __builder.OpenElement(15, "img");
                __builder.AddAttribute(16, "src", iconUrl);
                __builder.AddAttribute(17, "class", "w-6 h-6 object-cover rounded-full");
                __builder.AddAttribute(18, "alt", "");
                __builder.SetKey(iconUrl);
                __builder.CloseElement();
            }

            __builder.CloseElement();

            __builder.AddMarkupContent(19, "\n\n                ");

            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "text-xl font-semibold w-full break-all");
            // The NFT count comes from the holdings state, not from the icon list, which is fixed
            // decoration.
            __builder.AddContent(22, PortfolioState.Value.AssetHoldings.CurrentNftCount);
            __builder.AddMarkupContent(23, " NFTs\n                ");

            __builder.CloseElement();

            __builder.AddMarkupContent(24, "\n                ");

            __builder.OpenComponent<IconButton>(25);
            __builder.AddComponentParameter(26, "DisplayType", DisplayType.Link);
            __builder.AddComponentParameter(27, "Icon", IconType.Cross);
            __builder.AddComponentParameter(28, "Size", Size.Md);
            // Closing only dispatches CloseNftAlert; the notice disappears when the store's
            // NftAlertVisible turns false on a later render.
            __builder.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { Dispatcher.Dispatch(new DorvoVan.UI.State.Features.Individual.Portfolio.Actions.CloseNftAlert.CloseNftAlert());
            }));
            __builder.CloseComponent();

            __builder.CloseElement();

            __builder.AddMarkupContent(30, "\n            ");

            __builder.OpenElement(31, "div");
            __builder.AddAttribute(32, "class", "text-lg text-gray-900 break-words");
            __builder.AddMarkupContent(33, "\n                Price reporting and tracking for NFT assets is not yet fully supported. If you’d like this feature,\n                ");

            __builder.OpenComponent<TextLink>(34);
            // The link opens in a new tab; hovering over it calls IdentifyUser with the current
            // user's claims before any click.
            __builder.AddComponentParameter(35, "Href", CannyService.GetCannyUrl("feature-requests/p/portfolio-tracking-for-nfts"));
            __builder.AddComponentParameter(36, "Target", Target.Blank);
            __builder.AddComponentParameter(37, "OnHover", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => CannyService.IdentifyUser(UserState.Value.Claims)));
            __builder.AddAttribute(38, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(39, "\n                    vote for it.\n                ");
            }));
            __builder.CloseComponent();

            __builder.CloseElement();

            __builder.CloseElement();
        }

        // md:hidden shows this allocation block only below the md breakpoint, the same width limit
        // the row-click handler uses for its modal.
        __builder.OpenElement(40, "div");
        __builder.AddAttribute(41, "class", "md:hidden px-4 py-5 bg-white border rounded mt-6");
        __builder.AddMarkupContent(42, "<div class=\"text-base font-medium text-gray-900\">\n            Allocation %\n        </div>\n        ");

        __builder.OpenComponent<AssetAllocationGraphic>(43);
        __builder.AddComponentParameter(44, "Class", "w-full mt-2.5");
        __builder.CloseComponent();

        __builder.CloseElement();

        __builder.AddMarkupContent(45, "\n\n    ");

        // Virtualize is off, so every held entry renders at once; paging is driven by the button
        // and the observer, not by the table.
        __builder.OpenComponent<Table<AssetHoldingsEntry>>(46);
        __builder.AddComponentParameter(47, "TableClass", "table-auto mt-5");
        __builder.AddComponentParameter(48, "Items", PortfolioState.Value.AssetHoldings.Entries);
        __builder.AddComponentParameter(49, "HeaderClass", "border h-12 bg-white sticky -top-7 md:-top-9 z-10");
        __builder.AddComponentParameter(50, "BodyRowClass", "h-12");
        __builder.AddComponentParameter(51, "Virtualize", false);
        // In show-all mode 25 placeholders appear at the top, the same count as each page request;
        // otherwise 10 appear at the end.
        __builder.AddComponentParameter(52, "FirstPagePlaceholderCount", PortfolioState.Value.ShowingAllAssets ? 25 : 10);
        __builder.AddComponentParameter(53, "PlaceholderPlacement", PortfolioState.Value.ShowingAllAssets ? Blazor.Components.Enums.Placement.Top : Blazor.Components.Enums.Placement.End);
        // The table is told its items are loaded only once the holdings loading value is Loaded.
        __builder.AddComponentParameter(54, "ItemsLoaded", PortfolioState.Value.AssetHoldings.LoadingValue == LoadingValue.Loaded);
        // Row clicks go to OpenBreakdownDetails with the clicked entry.
        __builder.AddComponentParameter(55, "OnItemClicked", (EventCallback<AssetHoldingsEntry>?)EventCallback.Factory.Create<AssetHoldingsEntry>(this, OpenBreakdownDetails));
        __builder.AddAttribute(56, "Header", (RenderFragment)((__builder2) => {
            foreach (var column in TableColumns)
            {
                // The TradingView column gets no header cell, but it stays in the list handed to
                // rows and to the loader.
                if (column.Type == AssetBreakdownColumnType.TradingView)
                {
                    continue;
                }

                __builder2.OpenElement(57, "th");
                __builder2.AddAttribute(58, "class", "!font-medium " + (column.CellClasses));
                __builder2.SetKey(column);

                __builder2.OpenElement(59, "div");
                __builder2.AddAttribute(60, "class", (column.InnerClasses));
                __builder2.AddContent(61, column.Name);

                // Only the columns with TooltipText get an info icon: Cost Basis, Market Value and
                // Unrealized Return, three in all.
                if (column.TooltipText != null)
                {
                    __builder2.OpenComponent<Blazor.Components.Common.Tooltip.Tooltip>(62);
                    __builder2.AddComponentParameter(63, "Content", column.TooltipText);
                    __builder2.AddComponentParameter(64, "Placement", Blazor.Components.Enums.Placement.TopStart);
                    __builder2.AddComponentParameter(65, "WrapperClass", "ml-1 whitespace-normal");
                    __builder2.AddAttribute(66, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Icon>(67);
                        __builder3.AddComponentParameter(68, "Type", IconType.Information);
                        __builder3.AddComponentParameter(69, "Size", Blazor.Components.Enums.Size.ExtraSmall);
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }

                __builder2.CloseElement();

                __builder2.CloseElement();
            }

        }));
        // Each row receives the full column list and the entry, and the row component lays out the
        // cells itself.
        __builder.AddAttribute(70, "RowTemplate", (RenderFragment<AssetHoldingsEntry>)((context) => (__builder2) => {
            __builder2.OpenComponent<AssetHoldingsEntryRow>(71);
            __builder2.AddComponentParameter(72, "AssetHoldingsEntry", context);
            __builder2.AddComponentParameter(73, "Columns", TableColumns);
            __builder2.CloseComponent();
        }));
        // Expanded content is an AccountBreakdownTable for the row's asset, spanning the Colspan
        // of 9 cells.
        __builder.AddAttribute(74, "ExpandTemplate", (RenderFragment<AssetHoldingsEntry>)((context) => (__builder2) => {
            __builder2.OpenComponent<Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdownTable.AccountBreakdownTable>(75);
            __builder2.AddComponentParameter(76, "AssetId", context.AssetId);
            __builder2.AddComponentParameter(77, "Colspan", Colspan);
            __builder2.CloseComponent();
        }));
        // The loader gets the same column list, so placeholder rows follow the real columns.
        __builder.AddAttribute(78, "Placeholder", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<AssetBreakdownLoader>(79);
            __builder2.AddComponentParameter(80, "Columns", TableColumns);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();

        // For example, 10 entries of 40 total with show-all off shows the button. Once show-all is
        // on, or the count reaches the total, the button is gone.
        if (PortfolioState.Value.AssetHoldings.Entries.Count < PortfolioState.Value.AssetHoldings.TotalItemCount && PortfolioState.Value.ShowingAllAssets != true)
        {
            __builder.OpenElement(81, "div");
            __builder.AddAttribute(82, "class", "flex items-center justify-center bg-white border-t");

            __builder.OpenComponent<Button>(83);
            __builder.AddComponentParameter(84, "DisplayType", DisplayType.Tertiary);
            __builder.AddComponentParameter(85, "Size", Size.Md);
            __builder.AddComponentParameter(86, "SuffixIcon", IconType.ChevronDown);
            __builder.AddComponentParameter(87, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ShowAllAssets));
            __builder.AddAttribute(88, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(89, "\n                See All\n            ");
            }));
            __builder.CloseComponent();

            __builder.CloseElement();
        }

        // The observer renders only in show-all mode while entries remain below the total. At 40
        // of 40 it is removed, which stops further page requests from scrolling.
        if (PortfolioState.Value.ShowingAllAssets && PortfolioState.Value.AssetHoldings.Entries.Count < PortfolioState.Value.AssetHoldings.TotalItemCount)
        {
            __builder.OpenComponent<IntersectionObserver>(90);
            __builder.AddComponentParameter(91, "OnElementBecomesVisible", EventCallback.Factory.Create(this, IntersectionHandler));
            __builder.CloseComponent();
        }

        // The empty state needs a finished load with zero entries, so it does not flash while the
        // first page is still loading.
        if (PortfolioState.Value.AssetHoldings.LoadingValue == LoadingValue.Loaded
            && !PortfolioState.Value.AssetHoldings.Entries.Any())
        {
            __builder.OpenElement(92, "div");
            __builder.AddAttribute(93, "class", "flex flex-col h-full bg-white py-12");

            __builder.OpenComponent<DorvoVan.UI.Blazor.Client.Web.Common.Transactions.EmptyState>(94);
            __builder.AddComponentParameter(95, "Class", "max-w-lg mx-auto");
            __builder.AddComponentParameter(96, "Title", "No asset holdings found");
            __builder.AddComponentParameter(97, "Message", EmptyStateMessage);
            __builder.CloseComponent();

            __builder.CloseElement();
        }

        __builder.CloseElement();
    }
}
