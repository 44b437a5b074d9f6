/*
 * Requests import history for the selected account and each of its child accounts, dispatching one
 * LoadImportHistoryRequestAction per account id.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;
using Fluxor;
using System.Collections.Generic;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;

public class LoadImportHistoryEffect : Effect<SelectAccountAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<AccountsState> _accountsState;

    public LoadImportHistoryEffect(IIndividualProvider individualProvider, IState<AccountsState> accountsState)
    {
        _individualProvider = individualProvider;
        _accountsState = accountsState;
    }

    public override async Task HandleAsync(SelectAccountAction action, IDispatcher dispatcher)
    {
        if (action.Id == null)
        {
            return;
        }

        // The selected id always comes first. When the account is missing from AccountsState, only
        // its own history is loaded. For example, an account with two child ids yields three
        // dispatches.
        var allAccounts = new List<Guid>
        {
            action.Id.Value
        };

        if (_accountsState.Value.Accounts.TryGetValue(action.Id.Value, out var account) && account is not null)
        {
            allAccounts.AddRange(account.ChildAccountIds);
        }

        foreach (var accountId in allAccounts)
        {
            // The individual id is fetched again on every iteration of the loop.
            var individualId = await _individualProvider.GetIndividualId();
            dispatcher.Dispatch(new LoadImportHistoryRequestAction(individualId)
            {
                AccountId = accountId
            });        
        }
    }
}
