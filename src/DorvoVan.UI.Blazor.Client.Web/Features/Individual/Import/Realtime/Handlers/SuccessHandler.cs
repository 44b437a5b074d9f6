/*
 * Handles import tokens that reach the success state. It refreshes that account's import history,
 * then passes along the newest transaction count. The history is requested through a Fluxor action
 * carrying a TaskCompletionSource, and awaiting that task makes the handler wait until the load
 * reports its outcome. It then reads the history from import store state, takes the entry with the
 * latest date, and dispatches a token update with that entry's transaction count.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;
using ImportStoreState = DorvoVan.UI.State.Features.Individual.Import.Core.Store.ImportState;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class SuccessHandler : ITokenUpdatedHandler
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<ImportStoreState> _importState;

    public SuccessHandler(
        IIndividualProvider individualProvider,
        IState<ImportStoreState> importState)
    {
        _individualProvider = individualProvider;
        _importState = importState;
    }

    public ImportState State => ImportState.Success;

    public IEnumerable<string> RouteDenyList => new[] { "/individual/onboarding" };

    public async Task OnEventReceived(ImportTokenUpdated @event, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // The TaskCompletionSource is the only way this handler learns when and whether the
        // history load finished.
        var loadImporHistoryAction = new LoadImportHistoryRequestAction(individualId)
        {
            AccountId = @event.PlatformAccountId,
            Result = new TaskCompletionSource<bool>()
        };

        dispatcher.Dispatch(loadImporHistoryAction);

        // A false result ends the handler without dispatching any token update.
        if (!await loadImporHistoryAction.Result.Task)
        {
            return;
        }

        // Also stops when the account has no history entry or the entry's value is null.
        if (!_importState.Value.ImportHistory.TryGetValue(@event.PlatformAccountId, out var importHistory)
            || importHistory.Value == null)
        {
            return;
        }

        // Picks the latest-dated entry: entries of day 1 with 5 and day 3 with 12 give 12. An
        // empty list makes First throw.
        var updatedTransactionCount = importHistory.Value.OrderByDescending(o => o.Date)
            .Select(o => o.TransactionCount).First();

        dispatcher.Dispatch(new UpdateImportTokenAction(@event)
        {
            TransactionCount = updatedTransactionCount
        });
    }
}
