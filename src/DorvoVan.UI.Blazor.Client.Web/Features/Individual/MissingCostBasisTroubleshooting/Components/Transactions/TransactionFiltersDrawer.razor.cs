/*
 * Renders a filter drawer for the missing-cost-basis transaction list. Filters, sort direction and
 * the selected asset are read from an injected TransactionWarningsState loader, and user changes
 * go back as a SetMissingCostBasisWarningsQueryAction dispatched through the Dispatcher.
 * BuildRenderTree builds the markup by hand: it opens a Drawer and passes RenderHeader and
 * RenderBody as its Header and Body fragments. The header shows a menu with Copy Url and Clear All
 * for support users and a plain Clear All link button for everyone else, while the body hosts the
 * sort, account, date, blockchain, type and ignored filters, each bound to an inherited handler.
 * SetQueryAction waits for the dispatched action's result before it scrolls "transactionsWrapper"
 * into view.
 */
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionFiltersDrawer;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Drawer;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetMissingCostBasisWarningsQuery;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;

public class TransactionFiltersDrawer : TransactionFiltersDrawerBase
{
    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject]
    public required IJSRuntimeService JSRuntime { get; set; }

    /// <summary>
    /// When the state holds no filters, an empty TransactionFilters is returned, so base-class code
    /// reading the filters does not get null from this property.
    /// </summary>
    protected override TransactionFilters TransactionFilters => TransactionWarningsState.Value.TransactionFilters ?? new TransactionFilters();

    protected override ITransactionState TransactionState => TransactionWarningsState.Value;

    protected override SortDirection SelectedSortDirection => TransactionWarningsState.Value.SortDirection;

    /// <summary>
    /// The name of this parameter is also the key that HandleCopyUrl writes into the copied URL, so
    /// renaming it changes that key as well.
    /// </summary>
    [Parameter]
    public string InitialAssetId { get; set; }

    /// <summary>
    /// Clear All does not empty every filter; it sends a fresh filter set holding only the selected
    /// asset and NotIgnored = true. For example, with asset "X" selected, the query becomes Assets
    /// {X} and NotIgnored true, and any account, date, address or type choices are dropped because
    /// they are absent from the new object.
    /// </summary>
    public override async Task HandleClearAll()
    {
        // With no selected asset there is nothing to scope the list to, so the user gets an info
        // message and no action is dispatched.
        if (TransactionWarningsState.Value.SelectedAssetId == null)
        {
            SnackbarService.Add("Please select an Asset to see related transactions.", DisplayType.Info);
            return;
        }

        // The filter keys come from nameof on the state's property path, which yields "Assets" and
        // "NotIgnored"; nameof is resolved at compile time, so a null TransactionFilters in state
        // does not affect it.
        var assetFilter = new TransactionFilters()
        {
            Assets = new FilterItemMultiValue<string>(new HashSet<string>() { TransactionWarningsState.Value.SelectedAssetId }.ToImmutableHashSet(), nameof(TransactionWarningsState.Value.TransactionFilters.Assets)),
            NotIgnored = new FilterItemSingleValue<bool?>(true, nameof(TransactionWarningsState.Value.TransactionFilters.NotIgnored))
        };

        // No sort direction is passed, so clearing also resets sorting to the default, Descending.
        await SetQueryAction(assetFilter);
    }

    private void HandleCopyUrl()
    {
        // The URL carries the selected asset under the key "InitialAssetId", not the value of the
        // InitialAssetId parameter.
        CopyUrl((nameof(InitialAssetId), TransactionWarningsState.Value.SelectedAssetId));
    }

    /// <summary>
    /// Each call sends a complete filter set plus a sort direction, and the dispatched action
    /// applies it to the warnings state.
    /// </summary>
    protected override async Task SetQueryAction(TransactionFilters transactionFilters, SortDirection sortDirection = SortDirection.Descending)
    {
        var setQueryAction = new SetMissingCostBasisWarningsQueryAction()
        {
            SortDirection = sortDirection,
            TransactionFilters = transactionFilters
        };

        Dispatcher.Dispatch(setQueryAction);

        // Awaiting the action's Result task delays the scroll until the query has been handled;
        // scrolling right after Dispatch could run before the list changes.
        await setQueryAction.Result.Task;
        await JSRuntime.ScrollIntoView("transactionsWrapper");
    }

    /// <summary>
    /// The sequence numbers are written by hand and continue across the helper methods (Header 8,
    /// header content 9 to 36, Body 37, body 38 to 72). Each frame needs its own fixed number, so
    /// any new frame must get an unused constant.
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
        // This callback writes the drawer's reported open state back into Open, which keeps
        // two-way binding of visibility.
        builder.AddComponentParameter(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool value) => Open = value));
        builder.AddAttribute(8, "Header", (RenderFragment)RenderHeader);
        builder.AddAttribute(37, "Body", (RenderFragment)RenderBody);
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder header)
    {
        header.OpenElement(9, "div");
        header.AddAttribute(10, "class", "flex items-center justify-between");
        header.AddMarkupContent(11, "<h1 class=\"text-2xl font-medium\">Filters</h1>");

        // The inherited SupportUser flag picks the layout: support users get the menu with the
        // extra Copy Url item, and other users get only the Clear All button.
        if (SupportUser)
        {
            header.OpenComponent<Menu>(12);
            // The bool context given by Menu is ignored; the expander always renders the same way.
            header.AddAttribute(13, "Expander", (RenderFragment<bool>)(context => RenderMenuExpander));
            header.AddAttribute(20, "Items", (RenderFragment)(items =>
            {
                items.OpenComponent<MenuItem>(21);
                items.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCopyUrl));
                items.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(24, "Copy Url")));
                items.CloseComponent();

                items.OpenComponent<MenuItem>(26);
                items.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClearAll));
                items.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, "Clear All")));
                items.CloseComponent();
            }));
            // The rendered Menu instance is stored in the inherited _menu field, and the
            // expander's click handler uses it to toggle the menu.
            header.AddComponentReferenceCapture(30, value => _menu = (Menu)value);
            header.CloseComponent();
        }
        else
        {
            header.OpenComponent<Button>(31);
            header.AddComponentParameter(32, "DisplayType", (DisplayType?)DisplayType.Link);
            header.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClearAll));
            header.AddComponentParameter(34, "Class", "mr-2");
            header.AddAttribute(35, "ChildContent", (RenderFragment)(content => content.AddContent(36, "Clear All")));
            header.CloseComponent();
        }

        header.CloseElement();
    }

    private void RenderMenuExpander(RenderTreeBuilder expander)
    {
        expander.OpenElement(14, "div");
        expander.AddAttribute(15, "class", "flex text-gray-700 hover:text-gray-950 outline-none cursor-pointer pr-3");
        expander.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu.ToggleExpand));
        expander.OpenComponent<Icon>(17);
        expander.AddComponentParameter(18, "Type", IconType.DotsVertical);
        expander.AddComponentParameter(19, "Class", "w-5 h-5");
        expander.CloseComponent();
        expander.CloseElement();
    }

    private void RenderBody(RenderTreeBuilder body)
    {
        body.OpenComponent<TimestampSort>(38);
        body.AddComponentParameter(39, "SelectedDirection", SelectedSortDirection);
        body.AddComponentParameter(40, "OnSelectionChanged", EventCallback.Factory.Create<SortDirection>(this, HandleSortSelectionChanged));
        body.CloseComponent();

        body.OpenComponent<AccountFilter>(42);
        // A null account selection is passed as an empty list, so AccountFilter always receives a
        // list.
        body.AddComponentParameter(43, "SelectedAccountIds", SelectedAccountIds ?? new List<Guid>());
        body.AddComponentParameter(44, "OnSelectionChanged", EventCallback.Factory.Create<List<Guid>>(this, HandleAccountSelectionChanged));
        body.CloseComponent();

        body.OpenComponent<DateTimeFilter>(46);
        // The negative bottom margin passed as TopOffsetClass is only a styling value handed to
        // DateTimeFilter.
        body.AddComponentParameter(47, "DateRange", SelectedDateRange);
        body.AddComponentParameter(48, "OnSelectedRangeChanged", EventCallback.Factory.Create<DateRange>(this, HandleSelectedDateRangeChanged));
        body.AddComponentParameter(49, "TopOffsetClass", "-mb-24");
        body.CloseComponent();

        body.OpenComponent<BlockchainFilter>(51);
        body.AddComponentParameter(52, "SelectedAddresses", SelectedAddresses);
        body.AddComponentParameter(53, "OnSelectedAddressesChanged", EventCallback.Factory.Create<List<string>>(this, HandleSelectedAddressesChanged));
        body.CloseComponent();

        body.OpenComponent<TypeFilter>(55);
        body.AddComponentParameter(56, "SelectedClassifications", SelectedClassifications);
        body.AddComponentParameter(57, "OnToggled", EventCallback.Factory.Create<Classification>(this, HandleClassificationToggle));
        // The Ignored and NotIgnored chips are placed inside TypeFilter's ChildContent, so they
        // appear in its section under an "Other" header.
        body.AddAttribute(58, "ChildContent", (RenderFragment)(other =>
        {
            other.OpenElement(59, "div");
            other.AddAttribute(60, "class", "py-5");

            other.OpenComponent<FilterHeader>(61);
            other.AddComponentParameter(62, "Text", "Other");
            other.CloseComponent();

            other.OpenElement(64, "div");
            other.AddAttribute(65, "class", "flex flex-wrap pt-2.5 gap-2.5");

            other.OpenComponent<IgnoredFilter>(66);
            other.AddComponentParameter(67, "Ignored", Ignored);
            // The string tells the shared HandleIgnoredToggle which flag changed, so one handler
            // serves both chips; it must match the filter name the handler expects.
            other.AddComponentParameter(68, "OnToggled", EventCallback.Factory.Create<bool?>(this, (bool? value) => HandleIgnoredToggle(value, "Ignored")));
            other.CloseComponent();

            other.OpenComponent<NotIgnoredFilter>(70);
            other.AddComponentParameter(71, "NotIgnored", NotIgnored);
            other.AddComponentParameter(72, "OnToggled", EventCallback.Factory.Create<bool?>(this, (bool? value) => HandleIgnoredToggle(value, "NotIgnored")));
            other.CloseComponent();

            other.CloseElement();
            other.CloseElement();
        }));
        body.CloseComponent();
    }
}
