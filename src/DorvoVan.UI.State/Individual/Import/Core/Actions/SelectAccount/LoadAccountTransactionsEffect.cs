/*
 * On account selection, builds the platform account filter from AccountsState and dispatches
 * SetImportQueryAction with a descending sort and that account filter as its only filter.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SetImportQuery;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.Common.Enums;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;

public class LoadAccountTransactionsEffect : Effect<SelectAccountAction>
{
    private IState<AccountsState> _accountsState;

    public LoadAccountTransactionsEffect(IState<AccountsState> accountsState)
    {
        _accountsState = accountsState;
    }

    public override Task HandleAsync(SelectAccountAction action, IDispatcher dispatcher)
    {
        var filters = _accountsState.Value.GetPlatformAccountFilter(action.Id);

        // When no filter can be built for the selected id, which may itself be null, no query is
        // dispatched.
        if (filters is null)
        {
            return Task.CompletedTask;
        }
    
        // Accounts is the only filter set on the new query.
        dispatcher.Dispatch(new SetImportQueryAction
        {
            SortDirection = SortDirection.Descending,
            TransactionFilters = new TransactionFilters
            {
                Accounts = filters
            }
        });
        return Task.CompletedTask;
    }
}
