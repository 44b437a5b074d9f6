/*
 * Shows the review warnings list: a virtual scroller over transaction ids from
 * ReviewWarningsState, each row built from TransactionDetailsState, wrapped in an inline error
 * boundary and followed by an action bar host. Page requests flow from the scroller's OnLoadPages
 * into a Fluxor request action that carries the state's filters, sort direction, page size and
 * query id. Row selection dispatches a bulk-classify selection action. A ClassifyState
 * subscription, attached in OnInitialized and detached on disposal, adds the bulk actions bar when
 * bulk classify mode turns on and removes every bar when it turns off.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.ActionBar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Environment;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectForBulkClassify;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Enums;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Options;
using System.Collections.Immutable;
using TransactionFilters = DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionFilters;
using TransactionBody = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Transaction;
using MobileTransaction = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Mobile.Transaction;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;

public partial class TransactionWarningsTab: StatefulComponent
{
    [Inject]
    public IStateLoader<ReviewWarningsState> ReviewWarningsState { get; set; } = null!;

    [Inject]
    public IStateLoader<AccountsState> AccountsState { get; set; } = null!;
    
    [Inject]
    public IStateLoader<IndividualState> IndividualState { get; set; } = null!;
    
    [Inject]
    public IDispatcher Dispatcher { get; set; }

    [Inject]
    public IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; } = null!;
    
    [Inject]
    public IClassifyModeProvider ClassifyModeProvider { get; set; } = null!;
    
    [Inject]
    public IActionBarService ActionBarService { get; set; } = null!;

    [Inject]
    public IState<ClassifyState> ClassifyState { get; set; } = null!;

    [Inject]
    public IState<TransactionDetailsState> TransactionDetailsState { get; set; } = null!;

    [Parameter]
    public VirtualScrollDisplayMode TransactionDisplayMode { get; set; }

    [Parameter]
    public EventCallback<DomMeasurements> OnScroll { get; set; }

    /// <summary>
    /// Id under which the bulk actions bar is registered; when null, no bar is added even in bulk
    /// classify mode.
    /// </summary>
    private Guid? ActionBarId => ClassifyState.Value.BulkTransactionActionsActionBarId;

    /// <summary>
    /// Items in the Closing stage are ignored, so a bar that is on its way out does not block
    /// adding a new one.
    /// </summary>
    private bool ActionBarReadableItemsExist => ActionBarService.ReadableItems.Any(o => o.Stage != FloatingItemStage.Closing);

    /// <summary>
    /// True only when the NotIgnored filter exists and its value is true; missing filters or a null
    /// value give false.
    /// </summary>
    private bool ActiveNotIgnoredFilter => ReviewWarningsState.Value.TransactionFilters?.NotIgnored?.Value is true;

    /// <summary>
    /// Called by the virtual scroller with the pages it needs, for example [3, 4]. The request
    /// reuses the query id from the last server response, null before any load, so those pages
    /// belong to the same server query.
    /// </summary>
    private void HandleLoadPages(int[] pageNumbers)
    {
        // Distinct ids from the warnings state are passed along with the individual and account
        // list from their own states.
        Dispatcher.Dispatch(new LoadReviewWarningsTransactionsRequestAction(
            IndividualId: IndividualState.Value.IndividualId,
            Accounts: AccountsState.Value.Accounts,
            DistinctIds: TransactionWarningsState.Value.DistinctIds)
        {
            ClientPaginationDetails = new()
            {
                PageItemLimit = ReviewWarningsState.Value.PageSize,
                PageNumbers = pageNumbers,
                QueryId = ReviewWarningsState.Value.ServerPaginationDetails?.QueryId
            },
            TransactionFilters = ReviewWarningsState.Value.TransactionFilters,
            SortDirection = ReviewWarningsState.Value.SortDirection,
            LoadGroupHeaders = false
        });
    }

    /// <summary>
    /// Only the transaction id goes into the action; the shift-key flag from the row is received
    /// but not used here.
    /// </summary>
    private void HandleSelect((long transactionId, bool shiftKeyHeld) args)
    {
        Dispatcher.Dispatch(new SelectForBulkClassifyAction
        {
            TransactionId = args.transactionId
        });
    }

    /// <summary>
    /// The bar is created with a snapshot of the current filters, total item count and sort
    /// direction; later changes to the warnings state do not reach an already added bar.
    /// </summary>
    private void AddActionBar(Guid actionBarId)
    {
        ActionBarService.Add<BulkTransactionActionsActionBar,
            Parameters>(
            actionBarId,
            new(
                ReviewWarningsState.Value.TransactionFilters,
                ReviewWarningsState.Value.ServerPaginationDetails?.TotalItemCount,
                ReviewWarningsState.Value.SortDirection)
        );
    }

    private void RemoveActionBar()
    {
        ActionBarService.RemoveAll();
    }

    /// <summary>
    /// Fired when the scroller finishes a reset; closes every open transaction row.
    /// </summary>
    private void HandleResetCompleted()
    {
        Dispatcher.Dispatch(new CloseAllTransactionsAction());
    }

    /// <summary>
    /// Runs on every ClassifyState change, not only when the mode flips. In bulk mode the bar is
    /// added only if an id exists and no live bar is present, which stops repeated changes from
    /// stacking bars; outside bulk mode all bars are removed each time.
    /// </summary>
    private void HandleClassifyStateChanged(object? value, EventArgs eventArgs)
    {
        if (ClassifyState.Value.IsBulkClassifyMode)
        {
            if (ActionBarId.HasValue && !ActionBarReadableItemsExist)
            {
                AddActionBar(ActionBarId!.Value);
            }
        }
        else
        {
            RemoveActionBar();
        }
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Without the matching unsubscribe in DisposeAsyncCore the state would keep calling this
        // handler after the component is gone.
        ClassifyState.StateChanged += HandleClassifyStateChanged;
    }
    
    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
        ClassifyState.StateChanged -= HandleClassifyStateChanged;
        return base.DisposeAsyncCore(disposing);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Errors from the list are caught here and shown inline under the name "transactions
        // list", leaving the action bar host below unaffected.
        builder.OpenComponent<CLErrorBoundary>(0);
        builder.AddComponentParameter(1, "Inline", true);
        builder.AddComponentParameter(2, "ComponentName", "transactions list");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderTransactionList);
        builder.CloseComponent();

        // Placed outside the error boundary so bars added through ActionBarService still have a
        // host if the list fails.
        builder.OpenComponent<ActionBarProvider>(50);
        builder.CloseComponent();
    }

    private void RenderTransactionList(RenderTreeBuilder builder)
    {
        // State is read once per render so every parameter below comes from the same snapshot.
        var state = ReviewWarningsState.Value;
        var pagination = state.ServerPaginationDetails;

        builder.OpenComponent<VirtualScroll<long, TransactionFilters>>(4);
        builder.AddComponentParameter(5, "Items", state.TransactionIds);
        // Before any server response the scroller treats page 1 as the page in memory and is told
        // the total count is 0.
        builder.AddComponentParameter(6, "PageNumbersInMemory", pagination?.PageNumbers ?? new[] { 1 });
        // Any loading value other than Loaded, not only Loading, marks the pages as loading.
        builder.AddComponentParameter(7, "PagesLoading", state.LoadingValue != LoadingValue.Loaded);
        builder.AddComponentParameter(8, "DisplayMode", TransactionDisplayMode);
        builder.AddComponentParameter(9, "TotalCount", pagination?.TotalItemCount ?? 0);
        builder.AddComponentParameter(10, "PageSize", state.PageSize);
        builder.AddComponentParameter(11, "BufferPxHeight", 600);
        builder.AddComponentParameter(12, "OnLoadPages", EventCallback.Factory.Create<int[]>(this, HandleLoadPages));
        // Without pagination details an empty header set is passed instead of null.
        builder.AddComponentParameter(13, "GroupHeaders", pagination != null
            ? pagination.GroupHeaders
            : ImmutableHashSet<ListGroupHeader>.Empty);
        builder.AddComponentParameter(14, "Filters", state.TransactionFilters);
        builder.AddComponentParameter(15, "SortDirection", state.SortDirection);
        builder.AddComponentParameter(17, "OnResetCompleted", EventCallback.Factory.Create(this, HandleResetCompleted));
        builder.AddComponentParameter(18, "OnScroll", EventCallback.Factory.Create(this, OnScroll));
        // Each id the scroller shows is rendered by RenderTransactionRow, which looks the
        // transaction up by that id.
        builder.AddComponentParameter(19, "Row", (RenderFragment<long>)(transactionId => rowBuilder => RenderTransactionRow(rowBuilder, transactionId)));
        builder.AddComponentParameter(44, "Placeholder", (RenderFragment)(placeholderBuilder =>
        {
            placeholderBuilder.OpenComponent<TransactionRowPlaceholder>(45);
            placeholderBuilder.CloseComponent();
        }));
        builder.AddComponentParameter(46, "NoItemsWarning", (RenderFragment)(emptyBuilder =>
        {
            emptyBuilder.OpenComponent<EmptyReportStateComponent>(47);
            emptyBuilder.AddComponentParameter(48, "ActiveReviewTab", ReviewTab.WarningTransactions);
            emptyBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderTransactionRow(RenderTreeBuilder builder, long transactionId)
    {
        // The details state must already hold this id; the row reads Ignored and Id from the
        // result without a null check.
        var transaction = TransactionDetailsState.Value.GetTransaction(transactionId);
        // Selection is worked out by the classify mode provider from the transaction itself rather
        // than from the id.
        var selected = ClassifyModeProvider.TransactionIsSelected(transaction);

        builder.OpenComponent<TransactionRow>(20);
        builder.AddComponentParameter(21, "Transaction", transaction);
        builder.AddComponentParameter(22, "Ignored", transaction.Ignored);
        builder.AddComponentParameter(23, "OnSelect", EventCallback.Factory.Create<(long, bool)>(this, HandleSelect));
        builder.AddComponentParameter(24, "Selected", selected);
        builder.AddComponentParameter(25, "EnablePortfolioData", true);
        builder.AddComponentParameter(26, "EnableTransactionNotes", true);
        // Row slots are filled with components that receive no parameters here, so they depend on
        // what TransactionRow gives them.
        builder.AddAttribute(27, "Left", (RenderFragment)(left =>
        {
            left.OpenComponent<TransactionCheckboxAside>(28);
            left.CloseComponent();
        }));
        builder.AddAttribute(29, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<TransactionBody>(30);
            body.CloseComponent();
        }));
        builder.AddAttribute(31, "Content", (RenderFragment)(content =>
        {
            content.OpenComponent<TransactionSecondaryRow>(32);
            content.CloseComponent();
            content.OpenComponent<TransactionRowContent>(34);
            content.CloseComponent();
        }));
        builder.AddAttribute(35, "Right", (RenderFragment)(right =>
        {
            right.OpenComponent<TransactionWarningsAside>(36);
            right.CloseComponent();
            right.OpenComponent<TransactionMenuAside>(38);
            // Lets the menu know whether the list is filtered to non-ignored transactions.
            right.AddComponentParameter(39, "ActiveNotIgnoredFilter", ActiveNotIgnoredFilter);
            right.CloseComponent();
            right.OpenComponent<TransactionExpandIconAside>(41);
            right.CloseComponent();
        }));
        builder.AddAttribute(42, "Mobile", (RenderFragment)(mobile =>
        {
            mobile.OpenComponent<MobileTransaction>(43);
            mobile.CloseComponent();
        }));
        // Keying by transaction id lets Blazor keep each row's component instance tied to its
        // transaction as the scroller adds and drops rows.
        builder.SetKey(transaction.Id);
        builder.CloseComponent();
    }
}
