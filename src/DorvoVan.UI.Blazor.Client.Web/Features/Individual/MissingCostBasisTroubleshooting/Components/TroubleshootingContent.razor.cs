/*
 * Renders the missing cost basis troubleshooting page for the selected asset: a header with an
 * add-transaction button, a message card, an asset picker, overview and troubleshooting sections,
 * and a virtualized transactions list. All shared data lives in injected Fluxor stores, which the
 * component reads through computed properties and changes only by dispatching actions: loading
 * impact data on init, selecting an asset, requesting a row number, or reloading a filtered first
 * page. Jumping to a transaction tries the list's known row position, then a row-number request,
 * then a reload of page one filtered to that id. Section collapse events and list scroll
 * measurements update local fields that decide when the list is rerendered or scrolled and when
 * the floating scroll-to-top button shows.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Assets;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;

/// <summary>
/// The render tree is built by hand in BuildRenderTree rather than from markup, so the page layout
/// is defined by the order of the Render* calls and their sequence numbers.
/// </summary>
public class TroubleshootingContent : StatefulComponent
{
    /// <summary>
    /// The constant shares its name with the enum type, so the enum member is reached through its
    /// fully qualified name; the value is passed on to TroubleshootingSection.
    /// </summary>
    private const AnimationDuration AnimationDuration = DorvoVan.UI.Blazor.Components.Enums.AnimationDuration.Animation3;
    /// <summary>
    /// Used as the link target in both warning messages, where it opens in a new tab.
    /// </summary>
    private const string SupportDocumentationUrl = "https://help.example/en/articles/2552647-why-am-i-getting-a-missing-cost-basis-warning";

    /// <summary>
    /// Holds the selected asset id, filters, sort direction, paging details, per-asset overviews
    /// and warnings that almost every member below reads through .Value.
    /// </summary>
    [Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }
    [Inject] public required IState<TransactionMetadataState> TransactionMetadataState { get; set; }
    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Inject] public required IState<IndividualState> IndividualState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required ISnackbarService SnackbarService { get; set; }
    [Inject] public required IJSRuntimeService JSRuntime { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required IWindowService WindowService { get; set; }
    
    /// <summary>
    /// Passed both to the impact load action dispatched in OnInitialized and to AssetPicker; when
    /// null, the action keeps its own default.
    /// </summary>
    [Parameter] public string InitialAssetId { get; set; }
    /// <summary>
    /// Two-way bound with FiltersDrawerOpenChanged: HandleFiltersClicked flips this local copy and
    /// reports the new value to the parent.
    /// </summary>
    [Parameter] public bool FiltersDrawerOpen { get; set; }
    [Parameter] public EventCallback<bool> FiltersDrawerOpenChanged { get; set; }
    [Parameter] public EventCallback OnClearFiltersClicked { get; set; }

    /// <summary>
    /// Set by the reference capture in RenderTransactions, so it is null until the first render;
    /// every handler that uses it checks for null first.
    /// </summary>
    private TransactionsList _transactionsList;
    /// <summary>
    /// Starts as an empty instance so ShowFloatingScrollToTopButton can read it before the list
    /// reports its first scroll; each scroll event replaces it.
    /// </summary>
    private DomMeasurements _domMeasurements = new DomMeasurements();
    
    /// <summary>
    /// Keeps the enum default until the user picks a mode, and is passed to both
    /// TransactionsControls and TransactionsList so they stay in step.
    /// </summary>
    private VirtualScrollDisplayMode _virtualScrollDisplayMode;
    /// <summary>
    /// Tracks whether the warning cards section is open; it is one of the conditions for
    /// FocusTransactionsListFirstRow and is forced false when the main section collapses.
    /// </summary>
    private bool _warningCardsSectionExpanded;

    /// <summary>
    /// True while the selected asset has no overview entry yet or its entry is still loading, so a
    /// missing entry shows a skeleton rather than an empty amount.
    /// </summary>
    private bool OverviewLoading => (MissingBasisOverview is null or { LoadingValue: LoadingValue.Loading });

    private string SelectedAssetId => TransactionWarningsState.Value.SelectedAssetId;
    /// <summary>
    /// May be null when no asset is selected or the asset store has no match, which is why the
    /// messages read TickerSymbol with ?..
    /// </summary>
    private Asset SelectedAsset => AssetsState.Value.GetAsset(SelectedAssetId);

    /// <summary>
    /// Zero formatted as currency with no decimals in the individual's culture, for example "$0"
    /// under en-US; reused in both warning messages.
    /// </summary>
    private string ZeroDollars => 0.ToString("C0", IndividualState.Value.CultureInfo);

    /// <summary>
    /// Both flags fall back to false when the overview or warning for the selected asset is absent.
    /// </summary>
    private bool DisposalMissingBasis => MissingBasisOverview?.HasValue ?? false;
    private bool InflowMissingBasis => InflowMissingBasisWarning?.HasValue ?? false;
    
    /// <summary>
    /// Returns null when no asset is selected or the per-asset dictionary has no entry for it; the
    /// ContainsKey check keeps the indexer from throwing.
    /// </summary>
    private MissingBasisOverview MissingBasisOverview => SelectedAssetId is not null && TransactionWarningsState.Value.MissingBasisOverviewForAsset.ContainsKey(SelectedAssetId)
        ? TransactionWarningsState.Value.MissingBasisOverviewForAsset[SelectedAssetId]
        : null;
    /// <summary>
    /// Looks up the inflow-type warning for the selected asset from the loaded warnings; null when
    /// no asset is selected.
    /// </summary>
    private InflowMissingBasisWarning InflowMissingBasisWarning => SelectedAssetId is not null
        ? TransactionWarningsState.Value.MissingBasisWarnings
            .GetWarning<InflowMissingBasisWarning>(SelectedAssetId)
        : null;

    private TransactionFilters TransactionFilters => TransactionWarningsState.Value.TransactionFilters;

    /// <summary>
    /// The "is true" pattern turns any null along the chain into false, so the filter counts as
    /// applied only with at least one id.
    /// </summary>
    private bool TransactionIdsFilterApplied => TransactionFilters?.TransactionIds?.Values?.Any() is true;

    /// <summary>
    /// Drives ClearFiltersVisible: a multi-value filter counts when it has any value, a
    /// single-value filter when its value is non-null, and the dates when the string is non-empty.
    /// </summary>
    private bool HasActiveFilter => TransactionFilters?.TaxYears?.Values?.Any() is true
                                    || TransactionFilters?.Accounts?.Values?.Any() is true
                                    || TransactionFilters?.Inflows?.Value is not null
                                    || TransactionFilters?.Outflows?.Value is not null
                                    || TransactionFilters?.Classifications?.Values?.Any() is true
                                    || TransactionFilters?.Ignored?.Value is not null
                                    || TransactionFilters?.Edited?.Value is not null
                                    || TransactionFilters?.Nft?.Value is not null
                                    || TransactionIdsFilterApplied
                                    || !string.IsNullOrEmpty(TransactionFilters?.StartDate?.Value)
                                    || !string.IsNullOrEmpty(TransactionFilters?.EndDate?.Value);

    /// <summary>
    /// The getter has a side effect: when exactly one transaction id is in both the state and the
    /// filter and the card section is open, it calls ScrollIntoView and returns true. It is read by
    /// TransactionsWrapperClass during rendering, so every render meeting these conditions scrolls
    /// the wrapper into view again.
    /// </summary>
    private bool FocusTransactionsListFirstRow {
        get {
            if (TransactionIdsFilterApplied
                && TransactionWarningsState.Value.TransactionIds.Count == 1
                && TransactionFilters?.TransactionIds?.Values?.Count == 1
                && _warningCardsSectionExpanded)
            {
                return ScrollIntoView();
            }

            return false;
        }
    }

    /// <summary>
    /// Shown only when the expert review info is hidden and the list has scrolled past one scroll
    /// box height, for example ScrollTop 900 against ScrollBoxHeight 800.
    /// </summary>
    private bool ShowFloatingScrollToTopButton => !TransactionWarningsState.Value.ExpertReviewInfoVisible
                                                  && _domMeasurements.ScrollTop > _domMeasurements.ScrollBoxHeight;

    /// <summary>
    /// Targets the element id given to the wrapper in RenderTransactions; returning true lets the
    /// call sit inside the FocusTransactionsListFirstRow getter.
    /// </summary>
    private bool ScrollIntoView()
    {
        JSRuntime.ScrollIntoView("transactionsWrapper", true);
        return true;
    }

    /// <summary>
    /// Records the card section state before the shared handler runs, so
    /// FocusTransactionsListFirstRow sees the new value on the next render.
    /// </summary>
    private async Task HandleCardSectionExpandedChanged(bool expanded)
    {
        _warningCardsSectionExpanded = expanded;
        await HandleSectionExpandedChanged(expanded);
    }
    
    /// <summary>
    /// Collapsing the main section also clears the card flag; expanding it keeps the card flag as
    /// it was rather than setting it.
    /// </summary>
    private async Task HandleMainSectionExpandedChanged(bool expanded)
    {
        _warningCardsSectionExpanded = expanded && _warningCardsSectionExpanded;
        await HandleSectionExpandedChanged(expanded);
    }

    /// <summary>
    /// Acts only on collapse and only once the list exists. After a 300 ms delay it compares the
    /// list's scroll height with the window height: for example 600 against 900 rerenders the list,
    /// while a taller list is scrolled with ScrollBy. A null scroll height stops here; a null
    /// window measurement makes the comparison false and leads to ScrollBy.
    /// </summary>
    private async Task HandleSectionExpandedChanged(bool expanded)
    {
        if (expanded || _transactionsList is null) return;

        await Task.Delay(300);
        var windowMeasurements = await WindowService.GetWindowMeasurements(true);
        var scrollBoxHeight = await _transactionsList.GetScrollBoxScrollHeight();
        if (scrollBoxHeight is null) return;

        if (scrollBoxHeight < windowMeasurements?.Height)
        {
            await _transactionsList.Rerender();
        }
        else
        {
            await _transactionsList.ScrollBy();
        }
    }

    /// <summary>
    /// The parent callback is started without awaiting, so the local value is already flipped when
    /// the parent is notified.
    /// </summary>
    private void HandleFiltersClicked()
    {
        FiltersDrawerOpen = !FiltersDrawerOpen;
        FiltersDrawerOpenChanged.InvokeAsync(FiltersDrawerOpen);
    }

    /// <summary>
    /// Null or empty ids from the picker are ignored; otherwise the selection is sent to the store
    /// with false as its second argument.
    /// </summary>
    private void SelectAsset(string assetId)
    {
        if (!string.IsNullOrEmpty(assetId))
        {
            Dispatcher.Dispatch(new SelectAssetWithMissingBasisActionRequest(assetId, false));
        }
    }

    /// <summary>
    /// Fast path: if the list already knows the row for this id, scroll there and stop. Otherwise
    /// ask the store for the row number using the current filters and sort, so the number matches
    /// what the list shows, and wait for the action's result task before handling it.
    /// </summary>
    private async Task HandleScrollToTransaction(long transactionId)
    {
        var row = _transactionsList?.GetRowPosition(transactionId);
        if (row is not null && _transactionsList is not null)
        {
            await _transactionsList.ScrollTo(row);
            return;
        }

        var action = new LoadTransactionRowNumberActionRequest
        {
            TransactionId = transactionId,
            TransactionFilters = TransactionWarningsState.Value.TransactionFilters,
            SortDirection = TransactionWarningsState.Value.SortDirection
        };

        Dispatcher.Dispatch(action);

        var response = await action.Result.Task;
        await HandleLoadTransactionRowNumberResponse(transactionId, response);
    }

    /// <summary>
    /// Falls back to reloading with a single-id filter when the list is gone or the row request
    /// failed. On success, the row number from the metadata store is used only if it is within the
    /// server's total count; for example row 250 with 240 items falls back. A null paging object
    /// makes the comparison false and also falls back.
    /// </summary>
    private async Task HandleLoadTransactionRowNumberResponse(long transactionId, bool isSuccess)
    {
        if (_transactionsList is null || !isSuccess)
        {
            LoadFirstDisposalTransaction(transactionId);
            return;
        }

        if (TransactionMetadataState.Value.TransactionRowNumbers.TryGetValue(transactionId, out var rowNumber)
            && rowNumber <= TransactionWarningsState.Value.ServerPaginationDetails?.TotalItemCount)
        {
            await _transactionsList.ScrollTo(rowNumber);
        }
        else
        {
            LoadFirstDisposalTransaction(transactionId);
        }
    }
    
    /// <summary>
    /// Reloads page one using the current page size and query id, with the current filters, or new
    /// ones when none exist, copied by "with" so only TransactionIds is replaced by this single id.
    /// Sort direction is kept. The resulting single-id filter is one of the conditions
    /// FocusTransactionsListFirstRow checks.
    /// </summary>
    private void LoadFirstDisposalTransaction(long transactionId)
    {
        Dispatcher.Dispatch(new LoadMissingCostBasisWarningTransactionsActionRequest(IndividualState.Value.IndividualId)
        {
            ClientPaginationDetails = new ClientPaginationDetails
            {
                PageItemLimit = TransactionWarningsState.Value.PageSize,
                PageNumbers = [1],
                QueryId = TransactionWarningsState.Value.ServerPaginationDetails?.QueryId
            },
            TransactionFilters = (TransactionWarningsState.Value.TransactionFilters ?? new TransactionFilters()) with
            {
                TransactionIds = new FilterItemMultiValue<long>
                {
                    FieldName = nameof(TransactionFilters.TransactionIds),
                    Values = [transactionId]
                }
            },
            SortDirection = TransactionWarningsState.Value.SortDirection
        });
    }

    /// <summary>
    /// Opens the add-transaction modal prefilled as a generic deposit with no account. A snackbar
    /// appears only when the modal was not canceled and returned a message, styled as success or
    /// danger from IsSuccess.
    /// </summary>
    private async Task OpenAddTransactionModal()
    {
        var parameters = new AddTransactionParameters
        {
            AccountId = null,
            Transaction = TransactionBase.GenericTransaction(Classifications.Deposit)
        };
        var result = await ModalService.Show<AddTransactionModal, AddTransactionParameters, AddTransactionResult>(parameters, AddTransactionModal.ModalOptions);
        
        if (result.Canceled || string.IsNullOrEmpty(result.Message)) return;
        
        SnackbarService.Add(result.Message, result.IsSuccess ? DisplayType.Success : DisplayType.Danger, true, false);
    }

    /// <summary>
    /// Only stores the measurements; because the EventCallback was created with this component as
    /// receiver, Blazor re-renders it afterwards and the floating button visibility is recomputed.
    /// </summary>
    private void HandleTransactionsListScroll(DomMeasurements domMeasurements)
    {
        _domMeasurements = domMeasurements;
    }

    /// <summary>
    /// Runs once per component instance and requests the impact data for every asset id the
    /// warnings state lists as missing basis. The record is copied with InitialAssetId only when
    /// the parameter is set, so a null parameter leaves the action's default in place.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();

        LoadAssetsMissingBasisImpactActionRequest action = new(IndividualState.Value.IndividualId)
        {
            AssetIds = TransactionWarningsState.Value.AssetIdsWithMissingBasis
        };

        if (InitialAssetId is not null)
        {
            action = action with {InitialAssetId = InitialAssetId};
        }

        Dispatcher.Dispatch(action);
    }

    /// <summary>
    /// Reading this property evaluates FocusTransactionsListFirstRow, so the scroll-into-view JS
    /// call happens during rendering; when focused, the wrapper also gets a fixed 85vh height.
    /// </summary>
    private string TransactionsWrapperClass => FocusTransactionsListFirstRow ? "py-2 h-[85vh]" : "py-2";

    /// <summary>
    /// Sequence numbers are fixed literals that Blazor uses to diff the tree, so each must stay
    /// constant and unique within its builder. The message fragments restart at 0 because each
    /// RenderFragment has its own builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "w-full py-6 px-4 md:px-6 lg:py-8 lg:px-8 text-gray-950");

        RenderHeader(builder);
        RenderMessageCard(builder);
        RenderAssetSelection(builder);
        RenderSections(builder);
        RenderTransactions(builder);

        builder.CloseElement();
    }

    /// <summary>
    /// The Add Transaction button is pushed to the right edge of the title row by its ml-auto
    /// class.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "text-2xl font-semibold flex flex-row items-center");
        builder.AddMarkupContent(43, "\n        Missing Cost Basis Report\n        ");

        builder.OpenComponent<Button>(44);
        builder.AddComponentParameter(45, "PrefixIcon", (IconType?)IconType.Plus);
        builder.AddComponentParameter(46, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(47, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddTransactionModal));
        builder.AddComponentParameter(49, "Class", "ml-auto");
        builder.AddAttribute(50, "ChildContent", (RenderFragment)(content => content.AddContent(51, "Add Transaction")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Picks one card body in priority order: the disposal message when the overview has a value,
    /// then the inflow message, then the disposal message again once both the overview and the
    /// warnings have loaded. Until then two skeleton lines hold the space.
    /// </summary>
    private void RenderMessageCard(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(52, "\n    ");
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "bg-white rounded border px-6 py-5 text-lg font-normal mt-4 w-full text-gray-900");

        if (DisposalMissingBasis)
        {
            builder.AddContent(55, new RenderFragment(RenderDisposalMissingBasisMessage));
        }
        else if (InflowMissingBasis)
        {
            builder.AddContent(56, new RenderFragment(RenderInflowMissingBasisMessage));
        }
        else if (MissingBasisOverview?.LoadingValue == LoadingValue.Loaded
                 && TransactionWarningsState.Value.MissingBasisWarnings.LoadingValue == LoadingValue.Loaded)
        {
            builder.AddContent(57, new RenderFragment(RenderDisposalMissingBasisMessage));
        }
        else
        {
            builder.OpenComponent<Skeleton>(58);
            builder.AddComponentParameter(59, "SkeletonType", SkeletonType.Rectangle);
            builder.AddComponentParameter(60, "Height", "h-3.5");
            builder.AddComponentParameter(61, "Width", "w-full");
            builder.AddComponentParameter(62, "Class", "mb-2");
            builder.CloseComponent();
            builder.AddMarkupContent(63, "\n            ");
            builder.OpenComponent<Skeleton>(64);
            builder.AddComponentParameter(65, "SkeletonType", SkeletonType.Rectangle);
            builder.AddComponentParameter(66, "Height", "h-3.5");
            builder.AddComponentParameter(67, "Width", "w-full");
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// While impact data is not loaded, two skeletons stand in for the label and picker;
    /// TransactionTypeSummary is always rendered and receives the same loading value to handle its
    /// own placeholder.
    /// </summary>
    private void RenderAssetSelection(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(68, "\n\n    ");
        builder.OpenElement(69, "div");
        builder.AddAttribute(70, "class", "flex flex-col mt-6 md:flex-row md:items-end");

        if (TransactionWarningsState.Value.MissingBasisImpactForAssetLoadingValue != LoadingValue.Loaded)
        {
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "flex flex-col");
            builder.OpenComponent<Skeleton>(73);
            builder.AddComponentParameter(74, "Height", "h-4");
            builder.AddComponentParameter(75, "Width", "w-16");
            builder.AddComponentParameter(76, "Class", "mb-2");
            builder.AddComponentParameter(77, "SkeletonType", SkeletonType.Rectangle);
            builder.CloseComponent();
            builder.AddMarkupContent(78, "\n                ");
            builder.OpenComponent<Skeleton>(79);
            builder.AddComponentParameter(80, "Height", "h-9");
            builder.AddComponentParameter(81, "Width", "min-w-[16rem] max-w-[24rem]");
            builder.AddComponentParameter(82, "SkeletonType", SkeletonType.Rectangle);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<AssetPicker>(83);
            builder.AddComponentParameter(84, "SelectedAsset", SelectedAssetId);
            builder.AddComponentParameter(85, "SelectedAssetChanged", EventCallback.Factory.Create<string>(this, SelectAsset));
            // Passed as an expression over SelectedAssetId, so the picker reads the current store
            // value rather than a copied string.
            builder.AddComponentParameter(86, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => SelectedAssetId));
            builder.AddComponentParameter(87, "InitialAssetId", InitialAssetId);
            builder.CloseComponent();
        }

        builder.OpenComponent<TransactionTypeSummary>(88);
        builder.AddComponentParameter(89, "LoadingValue", TransactionWarningsState.Value.MissingBasisImpactForAssetLoadingValue);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Cascades the scroll handler under the name "HandleScrollToTransaction", so descendants
    /// asking for a cascading value with that name can jump the list to a transaction id. A null
    /// selected asset becomes an empty string for both sections.
    /// </summary>
    private void RenderSections(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(90, "\n\n    ");
        builder.OpenComponent<CascadingValue<EventCallback<long>>>(91);
        builder.AddComponentParameter(92, "Name", "HandleScrollToTransaction");
        builder.AddComponentParameter(93, "Value", EventCallback.Factory.Create<long>(this, HandleScrollToTransaction));
        builder.AddAttribute(94, "ChildContent", (RenderFragment)(sections =>
        {
            // Read once per render of the fragment so both sections get the same asset id.
            var assetId = TransactionWarningsState.Value.SelectedAssetId ?? string.Empty;

            sections.OpenComponent<OverviewSection>(95);
            sections.AddComponentParameter(96, "AssetId", assetId);
            sections.CloseComponent();
            sections.AddMarkupContent(97, "\n\n        ");

            sections.OpenComponent<TroubleshootingSection>(98);
            sections.AddComponentParameter(99, "AssetId", assetId);
            sections.AddComponentParameter(100, "CardSectionExpandedChanged", EventCallback.Factory.Create<bool>(this, HandleCardSectionExpandedChanged));
            sections.AddComponentParameter(101, "MainSectionExpandedChanged", EventCallback.Factory.Create<bool>(this, HandleMainSectionExpandedChanged));
            sections.AddComponentParameter(102, "AnimationDuration", AnimationDuration);
            sections.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the controls bar, floating controls and the list inside the wrapper whose id
    /// ScrollIntoView targets; its class comes from TransactionsWrapperClass.
    /// </summary>
    private void RenderTransactions(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(103, "\n\n    ");
        builder.OpenElement(104, "div");
        builder.AddAttribute(105, "class", TransactionsWrapperClass);
        builder.AddAttribute(106, "id", "transactionsWrapper");

        builder.OpenComponent<TransactionsControls>(107);
        builder.AddComponentParameter(108, "FiltersButtonClass", "ml-auto mr-1");
        builder.AddComponentParameter(109, "WrapperClass", "mb-1");
        builder.AddComponentParameter(110, "OnFiltersClicked", EventCallback.Factory.Create(this, HandleFiltersClicked));
        builder.AddComponentParameter(111, "DrawerOpen", FiltersDrawerOpen);
        builder.AddComponentParameter(112, "ClearFiltersVisible", HasActiveFilter);
        builder.AddComponentParameter(113, "OnClearFiltersClicked", EventCallback.Factory.Create(this, OnClearFiltersClicked));
        builder.AddComponentParameter(114, "TransactionDisplayMode", _virtualScrollDisplayMode);
        // Only updates the field; the component re-renders after the callback, passing the new
        // mode to both the controls and the list.
        builder.AddComponentParameter(115, "OnDisplayModeButtonClicked", EventCallback.Factory.Create<VirtualScrollDisplayMode>(this, displayMode =>
        {
            _virtualScrollDisplayMode = displayMode;
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(116, "\n\n        ");

        builder.OpenComponent<FloatingTransactionsControls>(117);
        builder.AddComponentParameter(118, "OnFiltersClicked", EventCallback.Factory.Create(this, HandleFiltersClicked));
        builder.AddComponentParameter(119, "ShowTransactionFiltersButton", !FiltersDrawerOpen);
        builder.AddComponentParameter(120, "ShowScrollToTopButton", ShowFloatingScrollToTopButton);
        builder.CloseComponent();
        builder.AddMarkupContent(121, "\n\n        ");

        builder.OpenComponent<TransactionsList>(122);
        builder.AddComponentParameter(123, "VirtualScrollDisplayMode", _virtualScrollDisplayMode);
        builder.AddComponentParameter(124, "OnScroll", EventCallback.Factory.Create<DomMeasurements>(this, HandleTransactionsListScroll));
        // Captures the list instance into _transactionsList after it is rendered, which the scroll
        // and collapse handlers depend on.
        builder.AddComponentReferenceCapture(125, component => _transactionsList = (TransactionsList)component);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// While the overview is loading or absent, an inline skeleton replaces the amount; otherwise
    /// PotentialImpact is shown in the individual's local currency with 2 decimals, followed by a
    /// period.
    /// </summary>
    private void RenderDisposalMissingBasisMessage(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        builder.OpenElement(1, "div");
        builder.AddMarkupContent(2, "\n                It looks like you have ");
        builder.AddContent(3, SelectedAsset?.TickerSymbol);
        builder.AddMarkupContent(4, " transactions that are missing cost basis and are inflating your net capital gains by up to\n");
        if (OverviewLoading)
        {
            builder.OpenComponent<Skeleton>(5);
            builder.AddComponentParameter(6, "Height", "h-3.5");
            builder.AddComponentParameter(7, "Width", "w-24");
            builder.AddComponentParameter(8, "Class", "!inline-block");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "font-semibold");
            builder.AddContent(11, MissingBasisOverview?.PotentialImpact?.ToLocalCurrency(IndividualState.Value.CultureInfo, 2));
            builder.AddContent(12, ".");
            builder.CloseElement();
        }
        builder.AddContent(13, "                For these transactions, DorvoVan assumes a cost basis of ");
        builder.AddContent(14, ZeroDollars);
        builder.AddMarkupContent(15, " for tax reporting purposes.\n                You can reduce your gains by fixing the missing basis, or you can ignore and submit your tax reports with the ");
        builder.AddContent(16, ZeroDollars);
        builder.AddMarkupContent(17, " cost basis (this is allowed by tax authorities).\n            ");
        builder.CloseElement();
        builder.AddMarkupContent(18, "\n            ");

        builder.OpenElement(19, "div");
        builder.AddMarkupContent(20, "\n                Learn more in our ");
        builder.OpenComponent<TextLink>(21);
        builder.AddComponentParameter(22, "Href", SupportDocumentationUrl);
        builder.AddComponentParameter(23, "Target", Target.Blank);
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(link => link.AddContent(25, "support documentation")));
        builder.CloseComponent();
        builder.AddMarkupContent(26, ".\n            ");
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Unlike the disposal message this one has no amount, since it reads only the ticker and the
    /// zero-dollar text.
    /// </summary>
    private void RenderInflowMissingBasisMessage(RenderTreeBuilder builder)
    {
        builder.OpenElement(27, "div");
        builder.AddMarkupContent(28, "\n            It looks like you have inflows of ");
        builder.AddContent(29, SelectedAsset?.TickerSymbol);
        builder.AddMarkupContent(30, " that are missing cost basis data. For these transactions,\n            DorvoVan assumes a cost basis of ");
        builder.AddContent(31, ZeroDollars);
        builder.AddMarkupContent(32, " for tax reporting purposes. Missing basis transactions can inflate your unrealized and realized gains.\n            Learn more in our ");
        builder.OpenComponent<TextLink>(33);
        builder.AddComponentParameter(34, "Href", SupportDocumentationUrl);
        builder.AddComponentParameter(35, "Target", Target.Blank);
        builder.AddAttribute(36, "ChildContent", (RenderFragment)(link => link.AddContent(37, "support documentation")));
        builder.CloseComponent();
        builder.AddMarkupContent(38, ".\n        ");
        builder.CloseElement();
    }
}
