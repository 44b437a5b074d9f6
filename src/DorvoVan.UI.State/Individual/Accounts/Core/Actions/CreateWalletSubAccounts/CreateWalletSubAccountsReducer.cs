/*
 * Applies created wallet sub-accounts to the accounts state. If the parent is present, the
 * children's ids are appended to it and it is marked Loaded, and every child is stored under its
 * own id.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;

public class CreateWalletSubAccountsReducer : Reducer<AccountsState, CreateWalletSubAccountsAction>
{
	public override AccountsState Reduce(
		AccountsState state,
		CreateWalletSubAccountsAction action)
	{
		var parent = state.Accounts.GetValueOrDefault(action.ParentAccountId);
		var accounts = state.Accounts;

		if (parent is not null)
		{
			parent = parent with
			{
				ChildAccountIds = parent.ChildAccountIds.AddRange(action.ChildAccounts
					.Select(acc => acc.Id)
					.ToImmutableList()),
				LoadingValue = LoadingValue.Loaded,
			};
			accounts = accounts.SetItem(parent.Id, parent);
		}

		// Children are stored even when the parent is missing, and an existing entry with the same
		// id is replaced.
		accounts = accounts.SetItems(action.ChildAccounts
			.Select(acc => new KeyValuePair<Guid, Account>(acc.Id, acc)));

		return state with { Accounts = accounts };
	}
}
