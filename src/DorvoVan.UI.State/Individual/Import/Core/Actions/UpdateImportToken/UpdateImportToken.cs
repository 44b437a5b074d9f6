using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.Common.Messaging.Import;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.CompleteImportGroup;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;
using ImportState = DorvoVan.Messaging.TransactionsService.Enums.ImportState;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;

public record UpdateImportTokenAction(ImportTokenUpdated Event)
{
    public int TransactionCount { get; init; }

    public string? LocalizedMessage { get; init; }
}

public class UpdateImportTokenEffect : Effect<UpdateImportTokenAction>
{
    private readonly IState<ImportTokenState> _importTokenState;
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<PlatformsState> _platformsState;

    public UpdateImportTokenEffect(
        IState<ImportTokenState> importTokenState,
        IIndividualProvider individualProvider,
        IState<PlatformsState> platformsState)
    {
        _importTokenState = importTokenState;
        _individualProvider = individualProvider;
        _platformsState = platformsState;
    }

    public override async Task HandleAsync(UpdateImportTokenAction action, IDispatcher dispatcher)
    {
        // Only the end states listed in Constants.EndStates can close an import group.
        bool isCompletionEvent = Constants.EndStates.Contains(action.Event.State);

        // Return if this is not a completion event or if there are still more imports trying to
        // resolve for the current set of imports.
        if (!isCompletionEvent || _importTokenState.Value.ActiveImportTokens.Any())
        {
            return;
        }

        // The group closes on any end state, including Failed, even though accounts are reloaded
        // only for some states.
        dispatcher.Dispatch(new CompleteImportGroupAction());

        // Only reload accounts for specific completion states that indicate a successful import:
        // - Completed: Normal successful import completion
        // - Canceled: User-canceled import (transactions may have been imported before cancellation)
        // Not for: Failed (no data imported), or other error states
        if (action.Event.State == ImportState.Completed || action.Event.State == ImportState.Canceled)
        {
            var individualId = await _individualProvider.GetIndividualId();
            var platforms = _platformsState.Value.Platforms;

            // Silently reload accounts
            dispatcher.Dispatch(new LoadAccountsRequestAction(individualId, platforms) { SilentLoad = true });
        }
    }
}
