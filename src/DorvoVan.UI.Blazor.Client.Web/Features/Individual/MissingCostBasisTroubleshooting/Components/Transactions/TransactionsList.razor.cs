/*
 * Code-behind for a Blazor list of transactions that carry missing cost basis warnings, built on a
 * virtual scroll and Fluxor state. Parent components control scrolling and measuring through
 * public methods that pass each call on to the virtual scroll reference. Page loads, selection and
 * reset are sent as Fluxor actions built from the values in TransactionWarningsState. A
 * ClassifyState subscription is added in OnInitialized and removed on disposal, and while active
 * it shows or removes the bulk actions action bar as bulk classify mode turns on and off. Disposal
 * also clears every selected transaction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Transactions;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions.Mobile;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Services.ActionBar;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Classify;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.ClearAllSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectForBulkClassify;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SetGlobalSelection;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;

public partial class TransactionsList : StatefulComponent
{
	/// <summary>
	/// Stays null until a component reference is assigned, so each public method below checks it
	/// first instead of calling through it.
	/// </summary>
	private VirtualScroll<long, TransactionFilters>? _virtualScrollRef;

    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }
    
    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }
    
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    
    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }
    
    [Inject]
    public required IActionBarService ActionBarService { get; set; }
    
    [Inject]
    public required IState<ClassifyState> ClassifyState { get; set; }
    
    [Inject]
    public required IClassifyModeProvider ClassifyModeProvider { get; set; }
    
    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }
    
    [Inject] public required IStateLoader<PlatformsState> PlatformsState { get; set; }
    
    [Parameter]
    public VirtualScrollDisplayMode VirtualScrollDisplayMode { get; set; }
    
    [Parameter]
    public EventCallback<DomMeasurements> OnScroll { get; set; }
    
    /// <summary>
    /// Looked up again on each read from the selected asset id, so it follows state changes without
    /// caching.
    /// </summary>
    private Asset? SelectedAsset => AssetsState.Value.GetAsset(TransactionWarningsState.Value.SelectedAssetId);
    /// <summary>
    /// When SelectedAsset is null, the null-conditional interpolates as an empty string and the
    /// sentence loses its ticker instead of throwing.
    /// </summary>
    private string CostBasisBalanceTooltipText => $"Amount of {SelectedAsset?.TickerSymbol} with known cost basis from imported transactions.";
    private Guid? ActionBarId => ClassifyState.Value.BulkTransactionActionsActionBarId;
    /// <summary>
    /// Items in the Dismissing stage count as gone, so a new bar can be added while an earlier one
    /// is still being dismissed.
    /// </summary>
    private bool ActionBarReadableItemsExist => ActionBarService.ReadableItems
        .Any(o => o.Stage != FloatingItemStage.Dismissing);

    public Task ScrollTo(int rowNumber)
    {
	    // With no reference, this returns an already completed task, so callers can await it
	    // without a null check.
	    return _virtualScrollRef?.ScrollTo(rowNumber) ?? Task.CompletedTask;
    }
    
    public Task ScrollTo(RowPosition rowPosition)
    {
	    return _virtualScrollRef?.ScrollTo(rowPosition) ?? Task.CompletedTask;
    }
    
    public RowPosition? GetRowPosition(long transactionId)
    {
	    // Returns null when there is no reference as well as when the virtual scroll itself
	    // returns null.
	    return _virtualScrollRef?.GetRowPosition(transactionId);
    }
    
    public Task Rerender()
    {
	    return _virtualScrollRef?.Rerender() ?? Task.CompletedTask;
    }
    
    public Task ScrollBy()
    {
	    // Takes no input and always passes the fixed arguments 0 and 1 on to the virtual scroll.
	    return _virtualScrollRef?.ScrollBy(0, 1) ?? Task.CompletedTask;
    }
    
    public async Task<int?> GetScrollBoxScrollHeight()
    {
	    // A missing reference and a null measurement result both give null, so callers cannot tell
	    // the two cases apart.
	    if (_virtualScrollRef is null)
	    {
		    return null;
	    }

	    var measurements = await _virtualScrollRef.GetDomMeasurements();

	    return measurements?.ScrollBoxScrollHeight;
    }

    private void HandleLoadPages(int[]? pageNumbers = null)
    {
	    // With pageNumbers null, the page numbers from the last server response are requested
	    // again. For example, HandleLoadPages(new[] { 3 }) asks for page 3 at PageSize items and
	    // reuses the stored QueryId.
	    Dispatcher.Dispatch(new LoadMissingCostBasisWarningTransactionsActionRequest(IndividualState.Value.IndividualId) {
		    ClientPaginationDetails = new ClientPaginationDetails {
			    PageItemLimit = TransactionWarningsState.Value.PageSize,
			    PageNumbers = pageNumbers ?? TransactionWarningsState.Value.ServerPaginationDetails?.PageNumbers,
			    QueryId = TransactionWarningsState.Value.ServerPaginationDetails?.QueryId
		    },
		    TransactionFilters = TransactionWarningsState.Value.TransactionFilters,
		    SortDirection = TransactionWarningsState.Value.SortDirection,
		    LoadGroupHeaders = false,
	    });
    }

    private void HandleResetCompleted()
    {
	    Dispatcher.Dispatch(new CloseAllTransactionsAction());
    }
    
    private void HandleSelectAll()
    {
	    // Sends the opposite of the current SelectAllToggled value, so a second call undoes the
	    // first.
	    Dispatcher.Dispatch(new SetGlobalSelectionAction {
		    GloballySelected = !ClassifyState.Value.SelectAllToggled,
	    });
    }

    private void HandleSelect((long, bool) args)
    {
	    // Only the transaction id in Item1 is sent, and the bool in Item2 is not read.
	    Dispatcher.Dispatch(new SelectForBulkClassifyAction {
		    TransactionId = args.Item1
	    });
    }
    
    private void AddActionBar(Guid actionBarId)
    {
	    // Filters, total count and sort direction are copied when the bar is added, and this code
	    // does not push later changes to the bar.
	    ActionBarService.Add<BulkTransactionActionsActionBar, global::DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar.Parameters>(
		    actionBarId,
		    new global::DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar.Parameters(
			    TransactionFilters: TransactionWarningsState.Value.TransactionFilters,
			    TotalItemCount: TransactionWarningsState.Value.ServerPaginationDetails?.TotalItemCount,
			    SortDirection: TransactionWarningsState.Value.SortDirection
		    )
	    );
    }
    
    private void RemoveActionBar()
    {
	    // Clears every item in the action bar service, not only the bar added by this component.
	    ActionBarService.RemoveAll();
    }
    
    private void HandleClassifyStateChanged(object value, EventArgs eventArgs)
    {
	    // StateChanged fires on every ClassifyState change, so a bar is added only when an id
	    // exists and no live item is showing. This keeps repeated changes from adding duplicate
	    // bars.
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

	    // Paired with the unsubscribe in DisposeAsyncCore, and without it the action bar would
	    // never react to bulk mode.
	    ClassifyState.StateChanged += HandleClassifyStateChanged;
    }

    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
	    // Removes the handler so later ClassifyState changes no longer reach this disposed
	    // component.
	    ClassifyState.StateChanged -= HandleClassifyStateChanged;
	    
	    // Clears the selection on disposal so it does not carry over into the next view that reads
	    // ClassifyState.
	    Dispatcher.Dispatch(new ClearAllSelectedTransactionsAction());
	    
	    return base.DisposeAsyncCore(disposing);
    }
}
