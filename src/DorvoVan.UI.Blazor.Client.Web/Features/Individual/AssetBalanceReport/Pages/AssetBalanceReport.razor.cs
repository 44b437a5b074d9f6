/*
 * A routable Blazor page, built by hand with RenderTreeBuilder, that shows the asset balance
 * report: a header, an overview, an optional troubleshooting section, transaction controls, a
 * virtualized transactions list and a filters drawer. Report data comes from injected Fluxor
 * state. The page itself holds only UI state: whether the drawer is open, the display mode and the
 * last scroll measurements. It also keeps references to the list and the drawer, which are
 * captured while rendering. Jumping to a transaction first asks the list for a row it already has,
 * then dispatches a row-number lookup and awaits its result, and finally falls back to reloading
 * page 1 filtered to that one transaction.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.BalanceReportHeader;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.OverviewSection;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TroubleshootingSection;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TransactionsList.BalanceReportTransactionsList;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TransactionsList.TransactionFiltersDrawer;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using System;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Pages
{
    [Route("/individual/asset-balance-report")]
    [Layout(typeof(IndividualLayout))]
    public class AssetBalanceReport : StatefulComponent
    {
        [Inject]
        public required IRouting Routing { get; set; }

        [Inject]
        public required IDispatcher Dispatcher { get; set; }

        [Inject]
        public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }

        [Inject]
        public required IState<TransactionMetadataState> TransactionMetadataState { get; set; }

        /// <summary>
        /// One value feeds both TransactionsControls and BalanceReportTransactionsList, so the
        /// toggle and the list always agree on the mode.
        /// </summary>
        private VirtualScrollDisplayMode _virtualScrollDisplayMode;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the list has
        /// been rendered once; JumpToTransaction treats null as "row position unknown".
        /// </summary>
        private BalanceReportTransactionsList? _transactionsList;

        private bool _filtersDrawerOpen;

        private TransactionFiltersDrawer? _transactionFiltersDrawer;

        private TransactionFilters? TransactionFilters
        {
            get { return AssetBalanceReportState.Value.TransactionFilters; }
        }

        /// <summary>
        /// True when any filter holds a value: the tax year and classification lists count only
        /// when non-empty, and the date strings count only when non-empty. With no filters at all
        /// every check yields false, so the clear button stays hidden.
        /// </summary>
        private bool HasActiveFilter
        {
            get
            {
                return TransactionFilters?.TaxYears?.Values?.Any() == true
                            || TransactionFilters?.Inflows?.Value != null
                            || TransactionFilters?.Outflows?.Value != null
                            || TransactionFilters?.Classifications?.Values?.Any() == true
                            || TransactionFilters?.Ignored?.Value != null
                            || TransactionFilters?.Edited?.Value != null
                            || TransactionFilters?.Nft?.Value != null
                            || !string.IsNullOrEmpty(TransactionFilters?.StartDate?.Value)
                            || !string.IsNullOrEmpty(TransactionFilters?.EndDate?.Value);
            }
        }

        /// <summary>
        /// Example: with ScrollTop 900 and ScrollBoxHeight 600 the button shows; it hides again
        /// once the user scrolls back within one box height of the top.
        /// </summary>
        private bool ShowFloatingScrollToTopButton
        {
            get
            {
                return _domMeasurements.ScrollTop > _domMeasurements.ScrollBoxHeight;
            }
        }

        private DomMeasurements _domMeasurements = new DomMeasurements();

        /// <summary>
        /// Passed to TroubleshootingSection as its scroll callback. The lookup request reuses the
        /// report's filters and sort direction, so the row number it returns matches the order the
        /// list shows.
        /// </summary>
        private async Task JumpToTransaction(long transactionId)
        {
            var rowPosition = _transactionsList?.GetRowPosition(transactionId);

            if (rowPosition is not null && _transactionsList is not null)
            {
                await _transactionsList.ScrollTo(rowPosition);
            }
            else
            {
                var action = new LoadTransactionRowNumberActionRequest()
                {
                    TransactionId = transactionId,
                    TransactionFilters = AssetBalanceReportState.Value.TransactionFilters,
                    SortDirection = AssetBalanceReportState.Value.SortDirection
                };
                Dispatcher.Dispatch(action);

                // The awaited bool only reports success; the row number itself is read back from
                // TransactionMetadataState in the handler below.
                var isSuccess = await action.Result.Task;
                await HandleLoadTransactionRowNumberResponse(transactionId, isSuccess);
            }
        }

        /// <summary>
        /// Scrolls only when the list exists, the lookup succeeded, a row number is stored for this
        /// id and that number is within the total item count. If ServerPaginationDetails is null,
        /// the lifted comparison is false and control falls through. Example: row 250 with 200
        /// total items goes to the fallback.
        /// </summary>
        private async Task HandleLoadTransactionRowNumberResponse(long transactionId, bool isSuccess)
        {
            if (_transactionsList is not null && isSuccess &&
                    TransactionMetadataState.Value.TransactionRowNumbers.TryGetValue(transactionId, out int rowNumber) &&
                    rowNumber <= AssetBalanceReportState.Value.ServerPaginationDetails?.TotalItemCount)
            {
                await _transactionsList.ScrollTo(rowNumber);
            }
            else
            {
                LoadFirstNegativeBalanceTransaction(transactionId);
            }
        }

        /// <summary>
        /// Fallback that reloads page 1 with the current filters narrowed to this single
        /// transaction id, so the list shows that transaction. The dispatch is not awaited.
        /// </summary>
        private void LoadFirstNegativeBalanceTransaction(long transactionId)
        {
            var action = new LoadBalanceReportTransactionsActionRequest()
            {
                ClientPaginationDetails = new()
                {
                    PageItemLimit = AssetBalanceReportState.Value.PageSize,
                    PageNumbers = [1],
                    QueryId = AssetBalanceReportState.Value.ServerPaginationDetails?.QueryId
                },
                TransactionFilters = (AssetBalanceReportState.Value.TransactionFilters ?? new()) with
                {
                    TransactionIds = new()
                    {
                        FieldName = nameof(TransactionFilters.TransactionIds),
                        Values = [transactionId]
                    }
                },
                SortDirection = AssetBalanceReportState.Value.SortDirection
            };

            Dispatcher.Dispatch(action);
        }

        /// <summary>
        /// The drawer's OpenChanged callback also writes this flag, so closing the drawer from
        /// inside it and toggling it from the buttons stay in step.
        /// </summary>
        private void HandleFiltersClicked()
        {
            _filtersDrawerOpen = !_filtersDrawerOpen;
        }

        /// <summary>
        /// Does nothing if the drawer has not been rendered yet, because the reference is still
        /// null.
        /// </summary>
        private void HandleClearFiltersClicked()
        {
            _transactionFiltersDrawer?.HandleClearAll();
        }

        /// <summary>
        /// Storing the measurements is enough: the next render recomputes
        /// ShowFloatingScrollToTopButton from them.
        /// </summary>
        private void HandleTransactionsListScroll(DomMeasurements domMeasurements)
        {
            _domMeasurements = domMeasurements;
        }

        /// <summary>
        /// Sequence numbers are fixed constants tied to each position in the tree. Because of this,
        /// the conditional troubleshooting block keeps the same numbers whether or not it renders,
        /// and Blazor's diff can match the nodes across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(2, Routing.TitleForRoute("/individual/asset-balance-report"));
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "w-screen overflow-x-hidden flex flex-grow relative bg-gray-100");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "w-full flex h-full flex-col overflow-y-auto overflow-x-hidden");
            builder.AddAttribute(8, "id", "contentWrapper");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "w-full py-6 px-4 md:px-6 lg:py-8 lg:px-8 text-gray-950");
            builder.AddMarkupContent(11, "<div class=\"text-2xl font-semibold flex flex-row items-center\">\n                Asset Balance Report\n            </div>\n            ");
            builder.AddMarkupContent(12, "<div class=\"bg-white rounded border px-6 py-5 text-lg font-normal mt-4 w-full text-gray-900\">\n                Use this report to see how DorvoVan is calculating asset balances across your wallets.\n            </div>\n\n            ");

            builder.OpenComponent<BalanceReportHeader>(13);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n\n            ");

            builder.OpenComponent<OverviewSection>(15);
            builder.CloseComponent();

            // The section is only built while the state flag is set, and it receives
            // JumpToTransaction so it can request scrolls into the list.
            if (AssetBalanceReportState.Value.TroubleshootingSectionVisible)
            {
                builder.OpenComponent<TroubleshootingSection>(16);
                builder.AddComponentParameter(17, "HandleScrollToTransaction", (Func<long, Task>)JumpToTransaction);
                builder.CloseComponent();
            }

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "py-6");
            builder.AddAttribute(20, "id", "transactionsWrapper");

            builder.OpenComponent<TransactionsControls>(21);
            builder.AddComponentParameter(22, "FiltersButtonClass", "ml-auto mr-1");
            builder.AddComponentParameter(23, "WrapperClass", "mb-1");
            // Both the inline and the floating filters buttons use HandleFiltersClicked, so either
            // one toggles the same drawer flag.
            builder.AddComponentParameter(24, "OnFiltersClicked", EventCallback.Factory.Create(this, HandleFiltersClicked));
            builder.AddComponentParameter(25, "DrawerOpen", _filtersDrawerOpen);
            builder.AddComponentParameter(26, "ClearFiltersVisible", HasActiveFilter);
            builder.AddComponentParameter(27, "OnClearFiltersClicked", EventCallback.Factory.Create(this, HandleClearFiltersClicked));
            builder.AddComponentParameter(28, "TransactionDisplayMode", _virtualScrollDisplayMode);
            builder.AddComponentParameter(29, "OnDisplayModeButtonClicked", EventCallback.Factory.Create<VirtualScrollDisplayMode>(this, displayMode =>
            {
                _virtualScrollDisplayMode = displayMode;
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\n\n                ");

            builder.OpenComponent<FloatingTransactionsControls>(31);
            builder.AddComponentParameter(32, "OnFiltersClicked", EventCallback.Factory.Create(this, HandleFiltersClicked));
            // The floating filters button is hidden while the drawer is open, since the drawer is
            // already visible.
            builder.AddComponentParameter(33, "ShowTransactionFiltersButton", !_filtersDrawerOpen);
            builder.AddComponentParameter(34, "ShowScrollToTopButton", ShowFloatingScrollToTopButton);
            builder.CloseComponent();
            builder.AddMarkupContent(35, "\n\n                ");

            builder.OpenComponent<BalanceReportTransactionsList>(36);
            builder.AddComponentParameter(37, "OnScroll", EventCallback.Factory.Create<DomMeasurements>(this, HandleTransactionsListScroll));
            builder.AddComponentParameter(38, "TransactionDisplayMode", _virtualScrollDisplayMode);
            // The capture runs when the component instance is attached, which gives
            // JumpToTransaction and its handler a live list to call GetRowPosition and ScrollTo
            // on.
            builder.AddComponentReferenceCapture(39, reference => _transactionsList = (BalanceReportTransactionsList)reference);
            builder.CloseComponent();

            builder.CloseElement();
            builder.AddMarkupContent(40, "\n\n            \n            ");

            builder.OpenComponent<TransactionFiltersDrawer>(41);
            builder.AddComponentParameter(42, "Width", "w-full sm:w-10/12 md:w-6/12 lg:w-4/12 xl:w-3/12");
            builder.AddComponentParameter(43, "Open", _filtersDrawerOpen);
            // Keeps _filtersDrawerOpen in sync when the drawer closes itself, so the next filters
            // click opens it instead of toggling it closed.
            builder.AddComponentParameter(44, "OpenChanged", EventCallback.Factory.Create<bool>(this, open =>
            {
                _filtersDrawerOpen = open;
            }));
            builder.AddComponentReferenceCapture(45, reference => _transactionFiltersDrawer = (TransactionFiltersDrawer)reference);
            builder.CloseComponent();

            // These close, innermost first, the padded content div, the scrolling contentWrapper
            // and the outer page div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
