/*
 * Shows the error message of a failed DeleteImportHistory ledger update in a snackbar whose style
 * follows the event level; nothing is dispatched.
 */
using System.Threading.Tasks;
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class DeleteImportFailureHandler(ISnackbarService snackbarService) : ILedgerUpdatedFailureHandler
{
    private ISnackbarService _snackbarService = snackbarService;

    public LedgerUpdateType LedgerUpdateType => LedgerUpdateType.DeleteImportHistory;

    public Task OnEventReceived(LedgerUpdateFailed @event, IDispatcher dispatcher)
    {
        // Trace maps to Primary and Warning to Warning; Error and every other level fall to
        // Danger.
        var displayType = @event.EventLevel switch
        {
            EventLevel.Trace => DisplayType.Primary,
            EventLevel.Error => DisplayType.Danger,
            EventLevel.Warning => DisplayType.Warning,
            _ => DisplayType.Danger
        };

        _snackbarService.Add(@event.ErrorMessage, displayType);

        return Task.CompletedTask;
    }
}
