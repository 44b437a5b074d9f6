/*
 * Handles a successful platform-account deletion reported as a ledger update. It first reads
 * accounts and import state to find the deleted account's name and to choose which account to
 * select next, so both lookups see state as it is before the reload is dispatched. It then shows a
 * success snackbar and awaits the individual id. Finally, one bulk dispatch sends a silent reload
 * of accounts for the known platforms, a selection of the chosen account and a success notice for
 * the operation id.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountOperationCompleted;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using DorvoVan.UI.Common.Enums;
using Fluxor;
using ImportStoreState = DorvoVan.UI.State.Features.Individual.Import.Core.Store.ImportState;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class DeletePlatformAccountSuccessHandler : ILedgerUpdatedSuccessHandler
{
    private readonly ISnackbarService _snackbarService;
    private readonly IState<ImportStoreState> _importState;
    private readonly IState<AccountsState> _accountsState;
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<PlatformsState> _platformsState;

    public DeletePlatformAccountSuccessHandler(ISnackbarService snackbarService,
        IState<ImportStoreState> importState,
        IState<AccountsState> accountsState,
        IState<PlatformsState> platformsState,
        IIndividualProvider individualProvider)
    {
        _snackbarService = snackbarService;
        _importState = importState;
        _accountsState = accountsState;
        _individualProvider = individualProvider;
        _platformsState = platformsState;
    }

    public LedgerUpdateType LedgerUpdateType => LedgerUpdateType.DeletePlatformAccount;

    public async Task OnEventReceived(LedgerUpdateSuccess @event, IDispatcher dispatcher)
    {
        // May be null when no account matches the operation id; the message then uses the generic
        // wording.
        var deletedAccount = _accountsState.Value.GetAccountForOperationId(@event.OperationId);

        var localizedMessage = deletedAccount is not null
            ? $"{deletedAccount.Name} has been deleted"
            : "Your platform account has been deleted";

        var importState = _importState.Value;
        var accountsState = _accountsState.Value;
        // Computed from the operation id and the current selection before the reload below can
        // change accounts state.
        var nextAccount = accountsState.GetNextAccountIdAfterDeletion(@event.OperationId, importState.SelectedAccountId);

        _snackbarService.Add(localizedMessage, DisplayType.Success);

        // Awaited first because the reload action needs the individual id.
        var individualId = await _individualProvider.GetIndividualId();
        // The reload gets the platforms map from platforms state and is flagged SilentLoad; the
        // selection and success actions go in the same bulk call.
        dispatcher.BulkDispatch(new LoadAccountsRequestAction(individualId, _platformsState.Value.Platforms)
            {
                SilentLoad = true
            },
            new SelectAccountAction
            {
                Id = nextAccount
            },
            new DeleteAccountOperationSuccessAction
            {
                OperationId = @event.OperationId
            });
    }
}
