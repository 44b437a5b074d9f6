/*
 * Code-behind for the virtualized transaction list on the asset balance report. It reads report,
 * asset and transaction-detail state and requests transaction pages by dispatching a Fluxor load
 * action built from the report's page size, filters, sort direction and server pagination details.
 * A parent can drive scrolling through the public ScrollTo and GetRowPosition methods, which
 * forward to the captured VirtualScroll reference. It also builds the tooltip text for the balance
 * columns and their layout classes.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Transactions;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TransactionsList.TransactionDisplay;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions.Mobile;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TransactionsList.BalanceReportTransactionsList;

public partial class BalanceReportTransactionsList : StatefulComponent
{
    /// <summary>
    /// Stays null until the VirtualScroll in the markup has rendered and its reference is captured.
    /// The scroll methods below check for null so that early calls from a parent do nothing instead
    /// of throwing.
    /// </summary>
    private VirtualScroll<long, TransactionFilters>? _virtualScrollRef;

    [Inject]
    public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }

    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }

    [Parameter]
    public EventCallback<DomMeasurements> OnScroll { get; set; }

    [Parameter]
    public VirtualScrollDisplayMode TransactionDisplayMode { get; set; }

    /// <summary>
    /// Looks up the asset for the report's selected asset id in the global assets state, so the
    /// tooltips can name its ticker.
    /// </summary>
    private Asset? SelectedAsset => AssetsState.Value.GetAsset(AssetBalanceReportState.Value.SelectedAssetId);

    /// <summary>
    /// If no asset resolves, the null ticker interpolates as an empty string, so the sentence is
    /// still produced with the symbol missing.
    /// </summary>
    private string? CostBasisBalanceTooltipText => $"Amount of {SelectedAsset?.TickerSymbol} with known cost basis from imported transactions.";

    private string? CalculatedBalanceTooltip => $"Balance of {SelectedAsset?.TickerSymbol} calculated from transaction data inflows and outflows.";

    public Task ScrollTo(int rowNumber)
    {
        // Returning a completed task lets callers await this even when no list has rendered yet.
        if (_virtualScrollRef is null) return Task.CompletedTask;

        return _virtualScrollRef.ScrollTo(rowNumber);
    }

    public Task ScrollTo(RowPosition rowPosition)
    {
        if (_virtualScrollRef is null) return Task.CompletedTask;

        return _virtualScrollRef.ScrollTo(rowPosition);
    }

    /// <summary>
    /// Returns null when the list has not rendered, so callers must treat a missing position as
    /// "unknown".
    /// </summary>
    public RowPosition? GetRowPosition(long transactionId)
    {
        return _virtualScrollRef?.GetRowPosition(transactionId);
    }

    /// <summary>
    /// Called with specific page numbers, it requests those pages; for example, { 3 } loads page 3
    /// with PageItemLimit set to the state's PageSize. Called without them, it re-requests the
    /// server's current pages. The server QueryId is reused so the request continues the same
    /// query. If ServerPaginationDetails is null and no pages are passed, both PageNumbers and
    /// QueryId are sent as null.
    /// </summary>
    private void HandleLoadPages(int[]? pageNumbers = null)
    {
        Dispatcher.Dispatch(new LoadBalanceReportTransactionsActionRequest
        {
            ClientPaginationDetails = new ClientPaginationDetails
            {
                PageItemLimit = AssetBalanceReportState.Value.PageSize,
                PageNumbers = pageNumbers ?? AssetBalanceReportState.Value.ServerPaginationDetails?.PageNumbers,
                QueryId = AssetBalanceReportState.Value.ServerPaginationDetails?.QueryId
            },
            TransactionFilters = AssetBalanceReportState.Value.TransactionFilters,
            SortDirection = AssetBalanceReportState.Value.SortDirection
        });
    }

    private string BalanceColumnClasses => $"flex {BalanceColumnJustify} col-span-5";
    /// <summary>
    /// When all accounts are selected, the content is spread with justify-between; otherwise it is
    /// right-aligned, for example "flex justify-end col-span-5".
    /// </summary>
    private string BalanceColumnJustify => AssetBalanceReportState.Value.AllAccountsSelected ? "justify-between" : "justify-end";
}
