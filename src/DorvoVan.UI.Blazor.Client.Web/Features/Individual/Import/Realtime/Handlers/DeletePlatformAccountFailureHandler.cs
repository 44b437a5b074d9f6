/*
 * Reacts to a failed platform-account deletion reported as a ledger update. It shows the event's
 * error message in a snackbar styled by the event's severity, then dispatches a Fluxor action
 * carrying the operation id so state tracking that delete can react to the failure. Nothing is
 * awaited, so the method returns an already-completed task.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountOperationCompleted;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class DeletePlatformAccountFailureHandler : ILedgerUpdatedFailureHandler
{
    private readonly ISnackbarService _snackbarService;

    public DeletePlatformAccountFailureHandler(ISnackbarService snackbarService)
    {
        _snackbarService = snackbarService;
    }

    /// <summary>
    /// The ledger update type this handler answers to; the success handler for deletions declares
    /// the same type.
    /// </summary>
    public LedgerUpdateType LedgerUpdateType => LedgerUpdateType.DeletePlatformAccount;

    public Task OnEventReceived(LedgerUpdateFailed @event, IDispatcher dispatcher)
    {
        // Error, Warning and Information map to their matching styles; any other level falls back
        // to Warning.
        var displayType = @event.EventLevel switch
        {
            EventLevel.Error => DisplayType.Error,
            EventLevel.Warning => DisplayType.Warning,
            EventLevel.Information => DisplayType.Info,
            _ => DisplayType.Warning
        };

        // The message comes straight from the event, with no local fallback text.
        _snackbarService.Add(@event.ErrorMessage, displayType);

        // Only the operation id is passed on, so listeners match the failure by that id alone.
        dispatcher.Dispatch(new DeleteAccountOperationFailedAction
        {
            OperationId = @event.OperationId
        });

        return Task.CompletedTask;
    }
}
