/*
 * Transaction list tab on the review screen. It requests pages by dispatching Fluxor actions built
 * from the review, individual and accounts state, and it turns row selections into bulk-classify
 * selection actions. It also keeps the floating bulk-actions bar in step with classify state:
 * OnInitialized subscribes to ClassifyState changes, the handler adds the bar when bulk mode turns
 * on and clears the bar service when it turns off, and DisposeAsyncCore unsubscribes.
 */
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectForBulkClassify;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Mobile;
using DorvoVan.UI.Blazor.Components.Services.ActionBar;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;

public partial class AllTransactionsTab : StatefulComponent
{
    [Inject]
    public required IStateLoader<ReviewState> ReviewState { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IClassifyModeProvider ClassifyModeProvider { get; set; }

    [Inject]
    public required IActionBarService ActionBarService { get; set; }

    [Inject]
    public required IState<ClassifyState> ClassifyState { get; set; }

    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

    [Inject]
    public required IState<TransactionNotesState> TransactionNotesState { get; set; }
    
    [Parameter]
    public VirtualScrollDisplayMode TransactionDisplayMode { get; set; }

    [Parameter]
    public long TransactionId { get; set; } = long.MinValue;

    [Parameter]
    public EventCallback<long> TransactionIdChanged { get; set; }

    [Parameter]
    public bool LoadNotes { get; set; }

    [Parameter]
    public EventCallback<DomMeasurements> OnScroll { get; set; }

    private bool _firstPageRenderCompleted;
    private VirtualScroll<long, TransactionFilters>? _virtualScrollRef;

    /// <summary>
    /// Null until classify state holds an id, and HandleClassifyStateChanged adds no bar while it
    /// is null.
    /// </summary>
    private Guid? ActionBarId => ClassifyState.Value.BulkTransactionActionsActionBarId;

    /// <summary>
    /// True while the service holds any item whose stage is not Removed. An item already marked
    /// Removed does not stop a new bar from being added.
    /// </summary>
    private bool ActionBarReadableItemsExist =>
        ActionBarService.ReadableItems.Any(o => o.Stage is not FloatingItemStage.Removed);

    /// <summary>
    /// False when the filters, or their NotIgnored entry, are null.
    /// </summary>
    private bool ActiveNotIgnoredFilter => ReviewState.Value.TransactionFilters?.NotIgnored?.Value ?? false;

    /// <summary>
    /// Only the transaction id reaches the action, and the row's isSelected flag is not forwarded.
    /// </summary>
    private void HandleSelect((long transactionId, bool isSelected) args)
    {
        Dispatcher.Dispatch(
            new SelectForBulkClassifyAction
            {
                TransactionId = args.transactionId,
            }
        );
    }

    private void AddActionBar(Guid actionBarId)
    {
        // Passes the current filters, the server's total item count and the sort direction. The
        // count is null until ServerPaginationDetails has been set.
        ActionBarService.Add<
            BulkTransactionActionsActionBar,
            global::DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar.Parameters
        >(
            actionBarId,
            new(
                ReviewState.Value.TransactionFilters,
                ReviewState.Value.ServerPaginationDetails?.TotalItemCount,
                ReviewState.Value.SortDirection
            )
        );
    }

    private void RemoveActionBar()
    {
        // Clears every item the service holds, not only the bar added under ActionBarId.
        ActionBarService.RemoveAll();
    }

    /// <summary>
    /// The virtual scroll passes the page numbers it needs. Each request uses the review state's
    /// page size, filters and sort, so pageNumbers [3, 4] with PageSize 50 asks for those two
    /// 50-item pages, without group headers.
    /// </summary>
    private void HandleLoadPages(int[] pageNumbers)
    {
        Dispatcher.Dispatch(
            new LoadReviewTransactionsActionRequest(
                IndividualState.Value.IndividualId,
                AccountsState.Value.Accounts
            )
            {
                ClientPaginationDetails = new()
                {
                    PageItemLimit = ReviewState.Value.PageSize,
                    PageNumbers = pageNumbers,
                },
                TransactionFilters = ReviewState.Value.TransactionFilters,
                SortDirection = ReviewState.Value.SortDirection,
                LoadGroupHeaders = false,
            }
        );
    }

    private void HandleFirstPageRenderCompleted()
    {
        _firstPageRenderCompleted = true;
    }

    /// <summary>
    /// When the list reports that a reset has finished, every open transaction is closed through
    /// CloseAllTransactionsAction.
    /// </summary>
    private void HandleResetCompleted()
    {
        Dispatcher.Dispatch(new CloseAllTransactionsAction());
    }

    /// <summary>
    /// Runs on every ClassifyState change. The existing-item check stops a second bar from being
    /// added while bulk mode stays on.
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

        // Removed again in DisposeAsyncCore; otherwise the injected state would keep calling into
        // a disposed component.
        ClassifyState.StateChanged += HandleClassifyStateChanged;
    }

    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
        ClassifyState.StateChanged -= HandleClassifyStateChanged;

        return base.DisposeAsyncCore(disposing);
    }
}
