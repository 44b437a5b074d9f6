/*
 * Applies a newly loaded account set. It links each child account into its parent's
 * ChildAccountIds and rebuilds the credentials map from the action. It then marks the accounts as
 * loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;

public class LoadAccountsReducer : Reducer<AccountsState, LoadAccountsAction>
{
    public override AccountsState Reduce(AccountsState state, LoadAccountsAction action)
    {
        var accounts = action.Accounts;

        // Each pass reads the parent from the updated working copy, so children accumulate. For
        // example, if children A and B both point to P, P ends with both ids. The indexer throws
        // KeyNotFoundException if a parent is not in the loaded set.
        foreach (var child in action.Accounts.Values.Where(o => o.ParentAccountId.HasValue))
        {
            var parent = accounts[child.ParentAccountId!.Value];
            parent = parent with
            {
                ChildAccountIds = parent.ChildAccountIds.Add(child.Id)
            };

            accounts = accounts.SetItem(parent.Id, parent);
        }

        var credentials = new Dictionary<Guid, Resource<AccountCredentials>>();
        foreach (var i in action.Credentials)
        {
            // An existing resource keeps its other fields through with, while a new account's
            // resource starts from defaults. Accounts missing from the action drop out of
            // CredentialsByAccount, because the map is rebuilt only from action.Credentials.
            var resource = !state.CredentialsByAccount.ContainsKey(i.Key)
                ? new Resource<AccountCredentials>
                {
                    Value = i.Value,
                    LoadingValue = LoadingValue.Loaded
                }
                : state.CredentialsByAccount[i.Key] with
                {
                    Value = i.Value,
                    LoadingValue = LoadingValue.Loaded
                };

            credentials.Add(i.Key, resource);
        }

        return state with
        {
            Accounts = accounts,
            CredentialsByAccount = credentials.ToImmutableDictionary(),
            LoadingValue = LoadingValue.Loaded
        };
    }
}
