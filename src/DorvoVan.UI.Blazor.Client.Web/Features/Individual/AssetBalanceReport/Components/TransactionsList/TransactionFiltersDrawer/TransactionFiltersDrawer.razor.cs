/*
 * Adapts the shared transaction filters drawer to the asset balance report by reading its filters,
 * sort direction and transaction state from the injected report state loader. Clearing the filters
 * returns to the selected asset with a not-ignored filter, not to an empty set. Applying a query
 * dispatches a set-query action, waits for its result, then scrolls the transactions list into
 * view.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionFiltersDrawer;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Drawer;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SetAssetBalanceQuery;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Microsoft.AspNetCore.Components;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TransactionsList.TransactionFiltersDrawer;

public partial class TransactionFiltersDrawer : TransactionFiltersDrawerBase
{
    [Inject] public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }
    [Inject] public required IJSRuntimeService JSRuntime { get; set; }

    /// <summary>
    /// Falls back to a new, empty filter set when the state holds none, so the base drawer never
    /// works with null filters.
    /// </summary>
    protected override TransactionFilters TransactionFilters => AssetBalanceReportState.Value.TransactionFilters ?? new();
    protected override ITransactionState TransactionState => AssetBalanceReportState.Value;
    protected override SortDirection SelectedSortDirection => AssetBalanceReportState.Value.SortDirection;

    public override async Task HandleClearAll()
    {
        // With no asset selected there is nothing to scope the list to, so the reset stops with an
        // info message and dispatches nothing.
        if (AssetBalanceReportState.Value.SelectedAssetId == null)
        {
            SnackbarService.Add("Please select an Asset to see related transactions.", DisplayType.Info);
            return;
        }

        // The selected asset becomes the only asset filter value, so clearing still keeps the list
        // limited to that asset.
        var assets = new FilterItemMultiValue<string>(
            new HashSet<string> { AssetBalanceReportState.Value.SelectedAssetId }
                .ToImmutableHashSet(),
            "Assets");

        var filters = new TransactionFilters
        {
            Assets = assets,
            NotIgnored = new FilterItemSingleValue<bool?>(true, nameof(TransactionFilters.NotIgnored))
        };

        await SetQueryAction(filters);
    }

    /// <summary>
    /// The link carries the selected asset id and the selected account id as a string, or null when
    /// no account is selected.
    /// </summary>
    private async Task HandleCopyUrl() => await CopyUrl(
        ("InitialAssetId", AssetBalanceReportState.Value.SelectedAssetId),
        ("InitialAccountId", AssetBalanceReportState.Value.SelectedAccountId?.ToString()));

    protected override async Task SetQueryAction(
        TransactionFilters transactionFilters,
        SortDirection sortDirection = SortDirection.Descending)
    {
        var action = new SetAssetBalanceQueryAction()
        {
            SortDirection = sortDirection,
            TransactionFilters = transactionFilters
        };

        Dispatcher.Dispatch(action);
        // Scrolling waits for the action's result task, so it runs after the query is handled
        // rather than straight after dispatch.
        await action.Result.Task;
        await JSRuntime.ScrollIntoView("transactionsWrapper");
    }
}
