/*
 * Reacts to a successful DeleteImportHistory ledger update. It dispatches the result action with
 * the event's operation id, shows a success snackbar, then dispatches SelectAccountAction for the
 * account currently selected in the import store.
 */
using System.Threading.Tasks;
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using Fluxor;
using ImportState = DorvoVan.UI.State.Features.Individual.Import.Core.Store.ImportState;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;
public class DeleteImportSuccessHandler(
    ISnackbarService snackbarService,
    IState<ImportState> importState) : ILedgerUpdatedSuccessHandler
{
    private readonly ISnackbarService _snackbarService = snackbarService;
    /// <summary>
    /// Typed with the aliased store ImportState, not the messaging enum of the same name.
    /// </summary>
    private readonly IState<ImportState> _importState = importState;

    public LedgerUpdateType LedgerUpdateType => LedgerUpdateType.DeleteImportHistory;

    public Task OnEventReceived(LedgerUpdateSuccess @event, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new DeleteImportHistoryResultAction
        {
            OperationId = @event.OperationId,
        });

        _snackbarService.Add("Your import history has been deleted and your reports are regenerating.", DisplayType.Success);
        // Re-selects the same account by reading SelectedAccountId at this point, after the result
        // action's Dispatch call has returned.
        dispatcher.Dispatch(new SelectAccountAction
        {
            Id = _importState.Value.SelectedAccountId
        }) ;

        return Task.CompletedTask;
    }
}
