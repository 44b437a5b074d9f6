/*
 * Turns a changed, positive TransactionId parameter into a SetSelectedTransactionIdAction
 * dispatched through Fluxor; the component renders nothing of its own.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SetSelectedTransactionId;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public class LoadTransactionNotesHandler: StatefulComponent
{
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    
    [Parameter]
    public long TransactionId { get; set; }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // TransactionId still holds the previous value here because the base call assigns it
        // afterwards. Going from 0 to 42 dispatches; 42 to 42, or any value of 0 or below, does
        // not.
        if (parameters.TryGetValue(nameof(TransactionId), out long transactionId) 
            && transactionId != TransactionId 
            && transactionId > 0)
        {
            Dispatcher.Dispatch(new SetSelectedTransactionIdAction
            {
                TransactionId = transactionId
            });
        }
        await base.SetParametersAsync(parameters);
    }
}
