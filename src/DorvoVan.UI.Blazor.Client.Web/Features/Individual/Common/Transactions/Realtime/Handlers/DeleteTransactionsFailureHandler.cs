/*
 * Handles a failed ledger deletion update. It first reads the shared individual state to decide
 * whether a delete-all operation has finished. It then dispatches a failure action carrying the
 * operation id and that flag. Finally it shows the event's error message in a snackbar whose
 * colour follows the event level.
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

public class DeleteTransactionsFailureHandler : ILedgerUpdatedFailureHandler
{
    private readonly ISnackbarService _snackbarService;
    private readonly IState<IndividualState> _individualState;

    public DeleteTransactionsFailureHandler(ISnackbarService snackbarService, IState<IndividualState> individualState)
    {
        _snackbarService = snackbarService;
        _individualState = individualState;
    }

    public LedgerUpdateType LedgerUpdateType => LedgerUpdateType.Deletions;

    public Task OnEventReceived(LedgerUpdateFailed @event, IDispatcher dispatcher)
    {
        // Critical maps to error, Warn to warning and Info to gray, and any other level falls back
        // to warning.
        var snackbarDisplayType = @event.EventLevel switch
        {
            EventLevel.Critical => DisplayType.Error,
            EventLevel.Warn => DisplayType.Warning,
            EventLevel.Info => DisplayType.Gray,
            _ => DisplayType.Warning
        };
        // This is true only when the operation id is tracked, its stored transaction ids are null
        // or empty, and a delete-all is in progress, so an unknown id gives false.
        var allOperationCompleted = _individualState.Value.DeleteOperations.TryGetValue(@event.OperationId, out var transactionIds)
                                    && transactionIds is null or { Count: 0 }
                                    && _individualState.Value.DeleteAllTransactionOperationInProgress;

        dispatcher.Dispatch(new DeleteTransactionsRequestFailedAction(@event.OperationId, allOperationCompleted));

        // Not removed automatically, so the error stays on screen until newer notifications push it out.
        _snackbarService.Add(@event.ErrorMessage, snackbarDisplayType, autoRemove: false);

        return Task.CompletedTask;
    }
}
