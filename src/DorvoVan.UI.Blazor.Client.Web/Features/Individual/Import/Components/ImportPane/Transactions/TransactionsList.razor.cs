/*
 * Shows the import pane's transactions in a virtual scroll that pulls pages from the store on
 * demand. Ids, page numbers, totals, filters and sort order are all read from ImportState. When
 * the scroll asks for pages, a load action is dispatched with the current filters, sort order and
 * server query id. A StateChanged subscription compares the total count and ledger version against
 * the last values seen, which decides when to force the scroll to rerender and what to pass as
 * OverrideScrollToListTop. Each row is rendered from an id, with its details looked up in the
 * transaction details state.
 */
using System;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Mobile;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TransactionBody = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Transaction;
using MobileTransactionBody = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Mobile.Transaction;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane.Transactions
{
    public class TransactionsList : StatefulComponent
    {
        /// <summary>
        /// Set by the reference capture when the virtual scroll renders. It is null before that,
        /// and RerenderList skips it while null.
        /// </summary>
        private VirtualScroll<long, TransactionFilters>? _virtualScrollRef;
        /// <summary>
        /// Latest scroll metrics reported by the list. It starts as a fresh instance and is
        /// replaced on each OnScroll callback.
        /// </summary>
        private DomMeasurements _domMeasurements = new();
        /// <summary>
        /// This field and the two below it hold the values seen at the previous state change. They
        /// start as null, so the first change carrying a total or ledger version counts as a
        /// difference.
        /// </summary>
        private int? _totalItemCount;
        private DateTimeOffset? _ledgerVersion;
        /// <summary>
        /// Passed to the virtual scroll. It is true only after the total count changed by exactly
        /// one.
        /// </summary>
        private bool _overrideScrollToListTop;
        private Guid? _selectedAccountId;

        [Inject] public required IState<ImportState> ImportState { get; set; }
        [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
        [Inject] public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }
        [Inject] public required IDispatcher Dispatcher { get; set; }
        [Parameter] public RenderFragment? EmptyState { get; set; }

        /// <summary>
        /// Live values read from the store, which are compared against the cached fields above.
        /// </summary>
        private int? TotalItemCount => ImportState.Value.ServerPaginationDetails?.TotalItemCount;
        private DateTimeOffset? LedgerVersion => ImportState.Value.ServerPaginationDetails?.LedgerVersion;
        private Guid? SelectedAccountId => ImportState.Value.SelectedAccountId;

        /// <summary>
        /// The floating button appears once the list has been scrolled more than one visible box
        /// height. For example, with a box height of 600, a ScrollTop of 900 shows the button and
        /// 500 does not.
        /// </summary>
        private bool ShowFloatingScrollToTopButton => _domMeasurements.ScrollTop > _domMeasurements.ScrollBoxHeight;

        private void RerenderList()
        {
            _virtualScrollRef?.Rerender();
        }

        /// <summary>
        /// Requests the given pages using the stored page size, filters and sort direction. QueryId
        /// comes from the last server pagination details and is null before any exist.
        /// </summary>
        private void HandleLoadPages(int[] pageNumbers)
        {
            Dispatcher.Dispatch(new LoadImportTransactionsActionRequest(IndividualState.Value.IndividualId)
            {
                ClientPaginationDetails = new ClientPaginationDetails
                {
                    PageItemLimit = ImportState.Value.PageSize,
                    PageNumbers = pageNumbers,
                    QueryId = ImportState.Value.ServerPaginationDetails?.QueryId
                },
                TransactionFilters = ImportState.Value.TransactionFilters,
                SortDirection = ImportState.Value.SortDirection
            });
        }
        
        /// <summary>
        /// Runs on every ImportState change. A different total or ledger version triggers a list
        /// rerender. A difference of exactly one, such as 40 to 41 or 41 to 40, sets the override
        /// flag, and any other difference clears it. If either total is null the subtraction gives
        /// null, so the flag is false.
        /// </summary>
        private void HandleImportStateChange(object? sender, EventArgs eventArgs)
        {
            if (!TotalItemCount.Equals(_totalItemCount) || !LedgerVersion.Equals(_ledgerVersion))
            {
                _overrideScrollToListTop = (TotalItemCount - _totalItemCount) is -1 or 1;
                RerenderList();
            }
            else if (!SelectedAccountId.Equals(_selectedAccountId))
            {
                _overrideScrollToListTop = false;
            }

            // The cache is refreshed on every change, even when nothing differed, so the next
            // comparison runs against this state.
            _selectedAccountId = ImportState.Value.SelectedAccountId;
            _totalItemCount = ImportState.Value.ServerPaginationDetails?.TotalItemCount;
            _ledgerVersion = ImportState.Value.ServerPaginationDetails?.LedgerVersion;
        }
        
        private void HandleTransactionsListScroll(DomMeasurements domMeasurements)
        {
            _domMeasurements = domMeasurements;
        }

        /// <summary>
        /// The subscription has a matching unsubscribe in DisposeAsyncCore; without it, the state
        /// would keep calling into a disposed component. RerenderList runs before any reference has
        /// been captured.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            RerenderList();

            ImportState.StateChanged += HandleImportStateChange;
        }

        protected override ValueTask DisposeAsyncCore(bool disposing)
        {
            ImportState.StateChanged -= HandleImportStateChange;
            
            return base.DisposeAsyncCore(disposing);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FloatingTransactionsControls>(0);
            builder.AddComponentParameter(1, "ShowScrollToTopButton", ShowFloatingScrollToTopButton);
            builder.AddComponentParameter(2, "WrapperClass", "left-[19rem]");
            builder.CloseComponent();

            builder.OpenComponent<CLErrorBoundary>(4);
            builder.AddComponentParameter(5, "Inline", true);
            builder.AddComponentParameter(6, "ComponentName", "transactions list");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(listBuilder =>
            {
                listBuilder.OpenComponent<VirtualScroll<long, TransactionFilters>>(8);
                listBuilder.AddComponentParameter(9, "Items", ImportState.Value.TransactionIds);
                // When there are no server pagination details yet, page 1 is reported as in memory
                // and the total falls back to 0.
                listBuilder.AddComponentParameter(10, "PageNumbersInMemory", ImportState.Value.ServerPaginationDetails?.PageNumbers ?? new[] { 1 });
                // Any loading value other than Loaded, including Unloaded, counts as pages
                // loading.
                listBuilder.AddComponentParameter(11, "PagesLoading", ImportState.Value.TransactionsListLoadingValue != LoadingValue.Loaded);
                listBuilder.AddComponentParameter(12, "DisplayMode", VirtualScrollDisplayMode.List);
                listBuilder.AddComponentParameter(13, "TotalCount", ImportState.Value.ServerPaginationDetails?.TotalItemCount ?? 0);
                listBuilder.AddComponentParameter(14, "PageSize", ImportState.Value.PageSize);
                listBuilder.AddComponentParameter(15, "BufferPxHeight", 600);
                // The scroll calls back with the page numbers it needs, and HandleLoadPages turns
                // those into a load action.
                listBuilder.AddComponentParameter(16, "OnLoadPages", EventCallback.Factory.Create<int[]>(this, HandleLoadPages));
                listBuilder.AddComponentParameter(17, "Filters", ImportState.Value.TransactionFilters);
                listBuilder.AddComponentParameter(18, "SortDirection", ImportState.Value.SortDirection);
                // This reflects the last state change as handled before this render, so a one-item
                // change sets it for that rerender.
                listBuilder.AddComponentParameter(19, "OverrideScrollToListTop", _overrideScrollToListTop);
                listBuilder.AddComponentParameter(20, "OnScroll", EventCallback.Factory.Create<DomMeasurements>(this, HandleTransactionsListScroll));
                listBuilder.AddComponentParameter(21, "Row", (RenderFragment<long>)(transactionId => rowBuilder =>
                {
                    // Rows receive only an id, so the transaction object comes from the details
                    // state. The Ignored and MergedTransaction flags are read from that object.
                    var transaction = TransactionDetailsState.Value.GetTransaction(transactionId);

                    rowBuilder.OpenComponent<TransactionRow>(22);
                    rowBuilder.AddComponentParameter(23, "Transaction", transaction);
                    rowBuilder.AddComponentParameter(24, "Ignored", transaction.Ignored);
                    rowBuilder.AddComponentParameter(25, "EnablePortfolioData", false);
                    rowBuilder.AddComponentParameter(26, "EnableTransactionNotes", false);
                    rowBuilder.AddAttribute(27, "Body", (RenderFragment)(bodyBuilder =>
                    {
                        bodyBuilder.OpenComponent<TransactionBody>(28);
                        bodyBuilder.CloseComponent();
                    }));
                    rowBuilder.AddAttribute(29, "Right", (RenderFragment)(rightBuilder =>
                    {
                        // Merged transactions get an extra aside positioned to the left. Every row
                        // gets the menu aside.
                        if (transaction.MergedTransaction)
                        {
                            rightBuilder.OpenElement(30, "div");
                            rightBuilder.AddAttribute(31, "class", "w-22 flex justify-end h-8.5 absolute right-12 md:right-14 lg:right-16 lg:pr-2 pointer-events-auto");
                            rightBuilder.OpenComponent<MergedTransactionAside>(32);
                            rightBuilder.CloseComponent();
                            rightBuilder.CloseElement();
                        }

                        rightBuilder.OpenComponent<TransactionMenuAside>(33);
                        rightBuilder.CloseComponent();
                    }));
                    rowBuilder.AddAttribute(34, "Mobile", (RenderFragment)(mobileBuilder =>
                    {
                        mobileBuilder.OpenComponent<MobileTransactionBody>(35);
                        mobileBuilder.CloseComponent();
                    }));
                    // Keying by id lets Blazor match each row's component to the same transaction
                    // as the visible window shifts.
                    rowBuilder.SetKey(transactionId);
                    rowBuilder.CloseComponent();
                }));
                listBuilder.AddComponentParameter(36, "Placeholder", (RenderFragment)(placeholderBuilder =>
                {
                    placeholderBuilder.OpenComponent<TransactionRowPlaceholder>(37);
                    placeholderBuilder.CloseComponent();
                }));
                listBuilder.AddComponentParameter(38, "NoItemsWarning", (RenderFragment)(emptyBuilder =>
                {
                    // A supplied EmptyState fragment replaces the default message entirely.
                    if (EmptyState != null)
                    {
                        emptyBuilder.AddContent(39, EmptyState);
                        return;
                    }

                    emptyBuilder.OpenElement(40, "div");
                    emptyBuilder.AddAttribute(41, "class", "flex flex-grow items-center justify-center h-80");
                    emptyBuilder.OpenComponent<EmptyState>(42);
                    emptyBuilder.AddComponentParameter(43, "Message", "Please upload some transactions...");
                    emptyBuilder.CloseComponent();
                    emptyBuilder.CloseElement();
                }));
                // Keeps the scroll instance for RerenderList. The cast matches the component
                // opened at sequence 8, which is the only component this capture is attached to.
                listBuilder.AddComponentReferenceCapture(44, reference => _virtualScrollRef = (VirtualScroll<long, TransactionFilters>)reference);
                listBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
