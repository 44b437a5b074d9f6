/*
 * Ends the parent account's Loading state after a failed sub-account request by marking it Loaded;
 * no children are added.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;

public class CreateWalletSubAccountsRequestFailedReducer : Reducer<AccountsState, CreateWalletSubAccountsRequestFailedAction>
{
	public override AccountsState Reduce(
		AccountsState state,
		CreateWalletSubAccountsRequestFailedAction action)
	{
		var parent = state.Accounts.GetValueOrDefault(action.ParentAccountId);
		// An unknown parent id leaves the state unchanged, and the same instance is returned.
		if (parent is null)
		{
			return state;
		}

		parent = parent with { LoadingValue = LoadingValue.Loaded };

		var accounts = state.Accounts.SetItem(parent.Id, parent);

		return state with
		{
			Accounts = accounts,
		};
	}
}
