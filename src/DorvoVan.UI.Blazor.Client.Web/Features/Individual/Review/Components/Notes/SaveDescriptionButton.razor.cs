/*
 * Saves an edited description for one transaction. It copies the transaction held in the details
 * state with the new text and dispatches a save request through Fluxor. It then waits on the
 * action's Result task and shows a snackbar when that result is true.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SaveTransactionDescription;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public partial class SaveDescriptionButton : StatefulComponent
{
    [Inject]
    public required IState<TransactionNotesState> TransactionNotesState { get; set; }

    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; init; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public long TransactionId { get; set; }

    [Parameter]
    public string Description { get; set; } = default!;

    private async Task SaveDescription()
    {
        var transaction = TransactionDetailsState.Value.GetTransaction(TransactionId);
        // The with expression makes a new instance, so the transaction kept in the details state
        // is not changed before the save goes through.
        var updatedTransaction = transaction with { Description = Description };
        var action = new SaveTransactionDescriptionRequestAction() { Transaction = updatedTransaction };

        Dispatcher.Dispatch(action);

        // Execution pauses here until Result completes; a false result shows no message at all.
        var result = await action.Result.Task;

        if (result)
            SnackbarService.Add("Description saved", DisplayType.Neutral);
    }
}
