/*
 * Marks the parent account as Loading as soon as a sub-account request is dispatched, before the
 * effect calls the service. The success and failure reducers later set it back to Loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;

public class CreateWalletSubAccountsRequestReducer : Reducer<AccountsState, CreateWalletSubAccountsActionRequest>
{
	public override AccountsState Reduce(
		AccountsState state,
		CreateWalletSubAccountsActionRequest action)
	{
		var parent = state.Accounts.GetValueOrDefault(action.ParentAccountId);
		// Unknown parent ids leave the state untouched.
		if (parent is null)
		{
			return state;
		}

		parent = parent with { LoadingValue = LoadingValue.Loading };
		var accounts = state.Accounts
			.SetItem(parent.Id, parent);

		return state with { Accounts = accounts };
	}
}
