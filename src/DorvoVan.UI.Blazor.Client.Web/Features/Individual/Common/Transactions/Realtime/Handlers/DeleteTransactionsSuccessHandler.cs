/*
 * Handles a successful ledger deletion update by reading the shared individual state, dispatching
 * a completion action for the operation and showing a success snackbar. Its completion check is
 * the same as the failure handler's.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Realtime.Handlers;

public class DeleteTransactionsSuccessHandler : ILedgerUpdatedSuccessHandler
{
    private readonly IState<IndividualState> _individualState;
    private readonly ISnackbarService _snackbarService;

    public DeleteTransactionsSuccessHandler(IState<IndividualState> individualState, ISnackbarService snackbarService)
    {
        _individualState = individualState;
        _snackbarService = snackbarService;
    }

    public LedgerUpdateType LedgerUpdateType => LedgerUpdateType.Deletions;

    public Task OnEventReceived(LedgerUpdateSuccess @event, IDispatcher dispatcher)
    {
        // For example, a tracked operation with zero stored ids during a delete-all yields true,
        // while the same operation outside a delete-all yields false.
        var allOperationCompleted = _individualState.Value.DeleteOperations.TryGetValue(@event.OperationId, out var transactionIds)
                                    && transactionIds is null or { Count: 0 }
                                    && _individualState.Value.DeleteAllTransactionOperationInProgress;

        dispatcher.Dispatch(new DeleteTransactionsCompleteAction(@event.OperationId, allOperationCompleted));

        // The message is fixed, so it is the same however many transactions the event covers.
        _snackbarService.Add("Your Transactions have been deleted", DisplayType.Success, true, false);

        return Task.CompletedTask;
    }
}
