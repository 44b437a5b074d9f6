/*
 * Scrolls the virtual scroll to TransactionRowNumber only when a new, positive row number arrives,
 * then invokes OnScrollInitiated.
 */
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;

public partial class ScrollToTransactionHandler : ComponentBase
{
    [Parameter]
    public int TransactionRowNumber { get; set; }
    
    [Parameter]
    public VirtualScroll<long, TransactionFilters> VirtualScrollRef { get; set; } = null!;
    
    [Parameter]
    public EventCallback OnScrollInitiated { get; set; }
    
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        var shouldScroll = false;
        
        if (parameters.TryGetValue<int>(nameof(TransactionRowNumber), out var transactionRowNumber))
        {
            // The comparison must happen before base.SetParametersAsync overwrites
            // TransactionRowNumber with the incoming value.
            shouldScroll = transactionRowNumber != TransactionRowNumber;
        }
        
        await base.SetParametersAsync(parameters);
        
        // Zero or negative rows, including the default 0, never trigger a scroll.
        if (shouldScroll && TransactionRowNumber > 0)
        {
            await VirtualScrollRef.ScrollTo(TransactionRowNumber);
            await OnScrollInitiated.InvokeAsync();
        }
    }
}
