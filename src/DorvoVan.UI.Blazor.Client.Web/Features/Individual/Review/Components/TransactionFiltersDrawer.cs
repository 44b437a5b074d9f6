/*
 * Builds the filter drawer for the review page and sends each query set through SetQueryAction to
 * one of two Fluxor stores, chosen by the active review tab. The base class supplies the
 * selected-filter properties and change handlers. This subclass decides which state those values
 * are read from: review state for the All Transactions tab, review warnings state for every other
 * tab. Clearing resets the filters to "not ignored", and on the Warning Transactions tab it also
 * limits them to the distinct warning transaction ids. The render tree is built by hand, with
 * fixed sequence numbers spread across the header, menu and body fragments.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionFiltersDrawer;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Drawer;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Common.Enums;
using DorvoVan.TransactionModel;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Enums;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetReviewQuery;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.SetReviewWarningsQuery;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;

public class TransactionFiltersDrawer : TransactionFiltersDrawerBase
{
    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }
    
    [Inject]
    public required IStateLoader<ReviewState> ReviewState { get; set; }

    [Inject]
    public required IStateLoader<ReviewWarningsState> ReviewWarningsState { get; set; }
    
    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    /// <summary>
    /// Rebuilt from the assets store on each access by keeping the ids of assets flagged IsNft, so
    /// it reflects the current assets state. It is empty when there are no NFTs. It is read several
    /// times per render and per NFT toggle.
    /// </summary>
    private List<string> NftAssetIds => AssetsState.Value.Assets
        .Where(o => o.Value.IsNft)
        .Select(o => o.Value.Id)
        .ToList();

    /// <summary>
    /// Any tab other than AllTransactions reads the warnings store. This matches the branch in
    /// SetQueryAction, so filters are read from the same store that the query action writes to.
    /// </summary>
    protected override ITransactionState TransactionState => ActiveReviewTab != ReviewTab.AllTransactions
        ? ReviewWarningsState.Value
        : ReviewState.Value;

    /// <summary>
    /// A null filter set in state becomes a fresh empty TransactionFilters, so callers of this
    /// property never receive null.
    /// </summary>
    protected override TransactionFilters TransactionFilters => TransactionState.TransactionFilters
                                                                ?? new TransactionFilters();

    protected override SortDirection SelectedSortDirection => TransactionState.SortDirection;
    
    [Parameter]
    public ReviewTab ActiveReviewTab { get; set; }

    public override async Task HandleClearAll()
    {
        // The reset state is not fully empty: NotIgnored starts as true, so ignored transactions
        // stay hidden after Clear All.
        var defaultNotIgnoredFilter = new FilterItemSingleValue<bool?>(true, nameof(TransactionFilters.NotIgnored));
        // Built for every tab but only applied on the Warning Transactions tab below. The field is
        // named by the literal "TransactionIds", not by nameof.
        var defaultTransactionIdsFilter =
            new FilterItemMultiValue<long>(TransactionWarningsState.Value.DistinctIds, "TransactionIds");
        var transactionFilters = new TransactionFilters { NotIgnored = defaultNotIgnoredFilter };

        // Only WarningTransactions gets the id restriction. For example, AllTransactions resets to
        // NotIgnored only, while WarningTransactions resets to NotIgnored plus the distinct ids
        // from the transaction warnings state. Any other tab gets NotIgnored only.
        if (ActiveReviewTab is ReviewTab.WarningTransactions)
        {
            transactionFilters = transactionFilters with { TransactionIds = defaultTransactionIdsFilter };
        }
        
        // No sort direction is passed, so the reset also returns the sort to the Descending
        // default.
        await SetQueryAction(transactionFilters);
    }
    
    private async Task HandleCopyUrl()
    {
        // The active tab's enum name is passed as an extra "Tab" entry alongside whatever the base
        // CopyUrl builds.
        await CopyUrl([new("Tab", ActiveReviewTab.ToString())]);
    }
    
    
    /// <summary>
    /// Toggling Nft rewrites the asset selection before the base handler records the toggle itself.
    /// All other field names pass straight through to the base.
    /// </summary>
    public override void HandleOtherTypeToggle(bool? value, string fieldName)
    {
        if(fieldName == nameof(TransactionFilters.Nft))
        {
            // When the toggle is true, NFT ids are removed from the current selection; for
            // example, {A, N1} with N1 an NFT becomes {A}. When it is false or null, the selection
            // is replaced by exactly the NFT ids, and non-NFT assets are dropped.
            HandleAssetSelectionChanged(value == true
                ? SelectedAssetIds.Except(NftAssetIds).ToList()
                : NftAssetIds);
        }
        
        base.HandleOtherTypeToggle(value, fieldName);
    }

    /// <summary>
    /// Dispatching is synchronous, so a completed task is returned. Both branches send the same
    /// filter and sort payload and differ only in the action type, and so in which store handles
    /// it.
    /// </summary>
    protected override Task SetQueryAction(TransactionFilters transactionFilters,
        SortDirection sortDirection = SortDirection.Descending)
    {
        if (ActiveReviewTab is ReviewTab.AllTransactions)
        {
            Dispatcher.Dispatch(new SetReviewQueryAction
            {
                SortDirection = sortDirection,
                TransactionFilters = transactionFilters
            });
        }
        else
        {
            Dispatcher.Dispatch(new SetReviewWarningsQueryAction
            {
                SortDirection = sortDirection,
                TransactionFilters = transactionFilters,
            });
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequence numbers rise through the header (9–36) and body (37 onward) fragments so that each
    /// frame keeps a fixed number; Blazor's diffing matches frames by these numbers between
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Width", Width);
        builder.AddComponentParameter(2, "Inline", true);
        builder.AddComponentParameter(3, "DisableOverlay", true);
        builder.AddComponentParameter(4, "BodyClass", string.Empty);
        builder.AddComponentParameter(5, "Class", "z-40");
        builder.AddComponentParameter(6, "Open", Open);
        // Writes the drawer's open state back into Open, so closing from inside the Drawer updates
        // this component.
        builder.AddComponentParameter(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => Open = value));
        builder.AddAttribute(8, "Header", new RenderFragment(RenderHeader));
        builder.AddAttribute(37, "Body", new RenderFragment(RenderBody));
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "flex items-center justify-between");
        builder.AddMarkupContent(11, "<h1 class=\"text-2xl font-medium\">Filters</h1>");

        // Support users get a menu offering Copy Url and Clear All. Everyone else gets only a
        // Clear All link button.
        if (SupportUser)
        {
            builder.OpenComponent<Menu>(12);
            // The bool passed to the expander fragment is ignored; the same expander markup is
            // rendered in both states.
            builder.AddAttribute(13, "Expander", new RenderFragment<bool>(_ => RenderMenuExpander));
            builder.AddAttribute(20, "Items", new RenderFragment(RenderMenuItems));
            // Stores the Menu instance so that the expander's click handler can call ToggleExpand
            // on it.
            builder.AddComponentReferenceCapture(30, menu => _menu = (Menu)menu);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<Button>(31);
            builder.AddComponentParameter(32, "DisplayType", (DisplayType?)DisplayType.Link);
            builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClearAll));
            builder.AddComponentParameter(34, "Class", "mr-2");
            builder.AddAttribute(35, "ChildContent", new RenderFragment(content => content.AddContent(36, "Clear All")));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    private void RenderMenuExpander(RenderTreeBuilder builder)
    {
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "flex text-gray-700 hover:text-gray-950 outline-none cursor-pointer pr-3");
        // The handler is bound to the _menu instance as it stands when this fragment renders, so
        // it depends on the reference capture in RenderHeader having already run.
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu.ToggleExpand));
        builder.OpenComponent<Icon>(17);
        builder.AddComponentParameter(18, "Type", IconType.DotsVertical);
        builder.AddComponentParameter(19, "Class", "w-5 h-5");
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderMenuItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MenuItem>(21);
        builder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCopyUrl));
        builder.AddAttribute(23, "ChildContent", new RenderFragment(content => content.AddContent(24, "Copy Url")));
        builder.CloseComponent();

        builder.OpenComponent<MenuItem>(26);
        builder.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClearAll));
        builder.AddAttribute(28, "ChildContent", new RenderFragment(content => content.AddContent(29, "Clear All")));
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TimestampSort>(38);
        builder.AddComponentParameter(39, "SelectedDirection", SelectedSortDirection);
        builder.AddComponentParameter(40, "OnSelectionChanged", EventCallback.Factory.Create<SortDirection>(this, HandleSortSelectionChanged));
        builder.CloseComponent();

        builder.OpenComponent<AccountFilter>(42);
        // A null account selection is passed down as an empty list.
        builder.AddComponentParameter(43, "SelectedAccountIds", SelectedAccountIds ?? new List<Guid>());
        builder.AddComponentParameter(44, "OnSelectionChanged", EventCallback.Factory.Create<List<Guid>>(this, HandleAccountSelectionChanged));
        builder.CloseComponent();

        builder.OpenComponent<AssetsFilter>(46);
        builder.AddComponentParameter(47, "SelectedAssetIds", SelectedAssetIds);
        builder.AddComponentParameter(48, "OnSelectionChanged", EventCallback.Factory.Create<List<string>>(this, HandleAssetSelectionChanged));
        builder.AddAttribute(49, "ChildContent", new RenderFragment(RenderAdvancedAssetsFilter));
        builder.CloseComponent();

        builder.OpenComponent<DateTimeFilter>(65);
        builder.AddComponentParameter(66, "DateRange", SelectedDateRange);
        builder.AddComponentParameter(67, "OnSelectedRangeChanged", EventCallback.Factory.Create<DateRange>(this, HandleSelectedDateRangeChanged));
        builder.AddComponentParameter(68, "TopOffsetClass", "-mb-28");
        builder.CloseComponent();

        builder.OpenComponent<BlockchainFilter>(70);
        builder.AddComponentParameter(71, "SelectedAddresses", SelectedAddresses);
        builder.AddComponentParameter(72, "OnSelectedAddressesChanged", EventCallback.Factory.Create<List<string>>(this, HandleSelectedAddressesChanged));
        builder.CloseComponent();

        builder.OpenComponent<TypeFilter>(74);
        builder.AddComponentParameter(75, "SelectedClassifications", SelectedClassifications);
        builder.AddComponentParameter(76, "OnToggled", EventCallback.Factory.Create<Classification>(this, HandleClassificationToggle));
        builder.AddAttribute(77, "ChildContent", new RenderFragment(RenderOtherFilters));
        builder.CloseComponent();
    }

    private void RenderAdvancedAssetsFilter(RenderTreeBuilder builder)
    {
        // The advanced block renders only when at least one asset is selected or Inflows or
        // Outflows is explicitly true; null counts as not true. The inflow and outflow toggles
        // therefore stay visible while either is on, even after the asset selection is cleared.
        if (SelectedAssetIds.Count <= 0 && Inflows != true && Outflows != true)
        {
            return;
        }

        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "pt-5");
        builder.OpenComponent<FilterHeader>(52);
        builder.AddComponentParameter(53, "Text", "Advanced assets filter");
        builder.CloseComponent();

        builder.OpenElement(55, "div");
        builder.AddAttribute(56, "class", "flex flex-wrap pt-2.5 gap-2.5");

        builder.OpenComponent<InflowsFilter>(57);
        builder.AddComponentParameter(58, "Inflows", Inflows);
        // The field name is passed as a string, so it must match the name the base handler
        // expects.
        builder.AddComponentParameter(59, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleAdvancedAssetToggle(value, "Inflows")));
        builder.CloseComponent();

        builder.OpenComponent<OutflowsFilter>(61);
        builder.AddComponentParameter(62, "Outflows", Outflows);
        builder.AddComponentParameter(63, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleAdvancedAssetToggle(value, "Outflows")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderOtherFilters(RenderTreeBuilder builder)
    {
        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", "py-5");
        builder.OpenComponent<FilterHeader>(80);
        builder.AddComponentParameter(81, "Text", "Other");
        builder.CloseComponent();

        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "flex flex-wrap pt-2.5 gap-2.5");

        builder.OpenComponent<EditedFilter>(85);
        builder.AddComponentParameter(86, "Edited", Edited);
        builder.AddComponentParameter(87, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleOtherTypeToggle(value, "Edited")));
        builder.CloseComponent();

        builder.OpenComponent<IgnoredFilter>(89);
        builder.AddComponentParameter(90, "Ignored", Ignored);
        // Ignored and NotIgnored are routed through HandleIgnoredToggle rather than
        // HandleOtherTypeToggle.
        builder.AddComponentParameter(91, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleIgnoredToggle(value, "Ignored")));
        builder.CloseComponent();

        builder.OpenComponent<NotIgnoredFilter>(93);
        builder.AddComponentParameter(94, "NotIgnored", NotIgnored);
        builder.AddComponentParameter(95, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleIgnoredToggle(value, "NotIgnored")));
        builder.CloseComponent();

        builder.OpenComponent<ManuallyCreatedFilter>(97);
        builder.AddComponentParameter(98, "ManuallyCreated", ManuallyCreated);
        builder.AddComponentParameter(99, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleOtherTypeToggle(value, "ManuallyCreated")));
        builder.CloseComponent();

        builder.OpenComponent<HasNotesFilter>(101);
        builder.AddComponentParameter(102, "HasNotes", HasNotes);
        builder.AddComponentParameter(103, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleOtherTypeToggle(value, "HasNotes")));
        builder.CloseComponent();

        // A skeleton is shown until both the filter data and the assets are Loaded, because the
        // NFT toggle depends on the asset list. Once both are loaded, the NFT toggle appears only
        // if at least one NFT asset exists; otherwise nothing is rendered in this slot.
        if (TransactionsFilterDataState.Value.LoadingValue != LoadingValue.Loaded
            || AssetsState.Value.LoadingValue != LoadingValue.Loaded)
        {
            builder.OpenComponent<Skeleton>(104);
            builder.AddComponentParameter(105, "SkeletonType", SkeletonType.Rectangle);
            builder.AddComponentParameter(106, "Width", "w-14");
            builder.AddComponentParameter(107, "Height", "h-5");
            builder.AddComponentParameter(108, "Class", "rounded self-center");
            builder.CloseComponent();
        }
        else if (NftAssetIds.Any())
        {
            builder.OpenComponent<NftFilter>(109);
            builder.AddComponentParameter(110, "Nft", Nft);
            builder.AddComponentParameter(111, "OnToggled", EventCallback.Factory.Create<bool?>(this, value => HandleOtherTypeToggle(value, "Nft")));
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Assigned by the component reference capture in RenderHeader, and only when the menu is
    /// rendered for support users.
    /// </summary>
    [AllowNull] private Menu _menu;
}
