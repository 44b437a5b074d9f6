/*
 * Turns a newly supplied positive TransactionId into a request to load that transaction's row
 * number, using the review's current filters and sort direction. It awaits the request's result
 * and shows a snackbar when the transaction is not found. DestinationRow reads the loaded row
 * number from the metadata state. ShouldScrollToTransaction requires a positive id, a known row, a
 * scroll reference and a ready scroll. ResetTransactionId sends -1 back through the two-way
 * binding callback.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;

public partial class LoadTransactionRowPositionHandler : StatefulComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    
    [Inject]
    public IStateLoader<ReviewState> ReviewState { get; set; } = null!;
    
    [Inject]
    public IState<TransactionMetadataState> TransactionMetadataState { get; set; } = null!;
    
    [Inject]
    public ISnackbarService SnackbarService { get; set; } = null!;
    
    /// <summary>
    /// The long.MinValue default differs from any positive id, so the first positive value supplied
    /// always starts a load.
    /// </summary>
    [Parameter]
    public long TransactionId { get; set; } = long.MinValue;
    
    [Parameter]
    public EventCallback<long> TransactionIdChanged { get; set; }
    
    [Parameter]
    public VirtualScroll<long, TransactionFilters>? VirtualScrollRef { get; set; }
    
    [Parameter]
    public bool VirtualScrollIsReady { get; set; }
    
    /// <summary>
    /// Null when the id is not positive or its row number has not been loaded into
    /// TransactionRowNumbers yet.
    /// </summary>
    private int? DestinationRow =>
        TransactionId > 0 && TransactionMetadataState.Value.TransactionRowNumbers.ContainsKey(TransactionId)
            ? TransactionMetadataState.Value.TransactionRowNumbers[TransactionId]
            : null;

    private bool ShouldScrollToTransaction =>
        TransactionId > 0 && DestinationRow != null && VirtualScrollRef != null && VirtualScrollIsReady;

    private async Task ResetTransactionId()
    {
        // The value -1 is not positive, so it never starts another load when it comes back as a
        // parameter.
        await TransactionIdChanged.InvokeAsync(-1);
    }
    
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // A load is requested only when the incoming id differs from the current one and is
        // positive; for example, a change from 42 to 42 or to -1 skips it.
        if (parameters.TryGetValue<long>(nameof(TransactionId), out var transactionId) && transactionId != TransactionId 
                                                                                       && transactionId > 0)
        {
            var action = new LoadTransactionRowNumberActionRequest
            {
                TransactionId = transactionId,
                TransactionFilters = ReviewState.Value.TransactionFilters,
                SortDirection = ReviewState.Value.SortDirection,
            };
                
            Dispatcher.Dispatch(action);

            // Parameters are applied before the result is awaited, so the component takes the new
            // id without waiting for the row-number load to finish.
            await base.SetParametersAsync(parameters);

            // The result task completes with false when no row number was found for the id under
            // the current filters.
            if (!await action.Result.Task)
            {
                SnackbarService.Add("Transaction cannot be found for the current filters",
                    DisplayType.Neutral, true, false);
            }
        }
        else
        {
            await base.SetParametersAsync(parameters);
        }
    }
}
