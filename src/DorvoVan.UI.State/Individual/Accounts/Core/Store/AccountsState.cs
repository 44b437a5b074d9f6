/*
 * Holds the accounts feature's state as an immutable record that is changed only through `with`
 * copies and init setters. It offers derived views of the accounts: top-level accounts grouped by
 * platform or sorted, parent/child lookups, authorization status and the newest import token.
 * Deletion operations map back to accounts, and a fallback account id is chosen after a deletion.
 * Unload resets everything to Empty but keeps the credentials in a private cache, so
 * CredentialsByAccount still returns them until new credentials are set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;

public record AccountsState : ILoadable<AccountsState>
{
    /// <summary>
    /// Only the CredentialsByAccount init setter writes this; the getter reads it before falling
    /// back to CachedCredentialsByAccount.
    /// </summary>
    private readonly IImmutableDictionary<Guid, Resource<AccountCredentials>> _credentialsByAccount =
        ImmutableDictionary<Guid, Resource<AccountCredentials>>.Empty;

    public IImmutableDictionary<Guid, Account> Accounts { get; init; } = ImmutableDictionary<Guid, Account>.Empty;

    /// <summary>
    /// Rebuilt on every read from top-level accounts only; each platform id maps to a sorted set of
    /// its accounts.
    /// </summary>
    public IImmutableDictionary<int, ImmutableSortedSet<Account>> AccountsByPlatformMap
    {
        get
        {
            return VisibleAccounts.GroupBy(o => o.PlatformId).ToImmutableDictionary(o => o.Key, o => o.ToImmutableSortedSet());
        }
    }
    public IImmutableDictionary<Guid, AccountAuthorizationResult> AuthorizedStatusByAccount { get; init; } = ImmutableDictionary<Guid, AccountAuthorizationResult>.Empty;
    public bool OAuthImportFailed { get; init; } = false;

    /// <summary>
    /// Credentials kept across Unload; it is private, so only Unload sets it through `with`.
    /// </summary>
    private IImmutableDictionary<Guid, Resource<AccountCredentials>> CachedCredentialsByAccount
    {
        get;
        init;
    } = ImmutableDictionary<Guid, Resource<AccountCredentials>>.Empty;

    public IImmutableDictionary<Guid, Resource<AccountCredentials>> CredentialsByAccount
    {
        get
        {
            // An empty explicit map counts as unset, so the cached credentials are returned even
            // when an empty map was assigned.
            if (_credentialsByAccount.Any())
                return _credentialsByAccount;
            return CachedCredentialsByAccount;
        }
        init => _credentialsByAccount = value;
    }

    public IImmutableDictionary<Guid, AccountDeletionOperation> AccountDeletionOperations
    {
        get;
        init;
    } = ImmutableDictionary<Guid, AccountDeletionOperation>.Empty;

    public LoadingValue LoadingValue { get; init; }
    public LoadingValue ExchangeOAuthTokenLoadingValue { get; init; }
    public LoadingValue AuthStatusRequestLoadingValue { get; init; }

    /// <summary>
    /// Copies the current credentials into the cache before returning, so they outlive the reset of
    /// every other property.
    /// </summary>
    public AccountsState Unload()
    {
        return Empty with
        {
            CachedCredentialsByAccount = CredentialsByAccount
        };
    }

    public static AccountsState Empty
    {
        get
        {
            return new AccountsState
            {
                Accounts = ImmutableDictionary<Guid, Account>.Empty,
                AuthorizedStatusByAccount = ImmutableDictionary<Guid, AccountAuthorizationResult>.Empty,
                LoadingValue = LoadingValue.Unloaded,
            };
        }
    }

    public IEnumerable<Account> SortedAccounts
    {
        get
        {
            return VisibleAccounts.OrderBy(o => o.PlatformId).ThenBy(o => o.Id);
        }
    }

    /// <summary>
    /// Accounts that have a ParentAccountId are child accounts and are left out of every derived
    /// list.
    /// </summary>
    private IEnumerable<Account> VisibleAccounts
    {
        get { return Accounts.Values.Where(acc => !acc.ParentAccountId.HasValue); }
    }

    /// <summary>
    /// If the operation resolves to account A and the default is A, the first visible account other
    /// than A is returned, or null if none exists. A default other than A is kept. If the operation
    /// does not resolve to an account, the first visible account whose id differs from the default
    /// is returned.
    /// </summary>
    public Guid? GetNextAccountIdAfterDeletion(Guid operationId, Guid? defaultNextAccountId)
    {
        Guid? nextAccountId = defaultNextAccountId;
        if (GetAccountForOperationId(operationId) is { } account)
        {
            if (nextAccountId == account.Id)
                nextAccountId = VisibleAccounts.FirstOrDefault(a => nextAccountId is null || a.Id != nextAccountId)?.Id;
        }
        else
            nextAccountId = VisibleAccounts.FirstOrDefault(a => nextAccountId is null || a.Id != nextAccountId)?.Id;

        return nextAccountId;
    }

    public Account? GetAccountForOperationId(Guid operationId)
    {
        // Returns null when the operation is unknown, has no AccountId, or points at an account no
        // longer in Accounts.
        if (!AccountDeletionOperations.TryGetValue(operationId, out AccountDeletionOperation? operation)
            || operation.AccountId is null
            || !Accounts.TryGetValue(operation.AccountId.Value, out Account? account))
        {
            return null;
        }

        return account;
    }

    public bool GetAccountIsAuthorized(Guid accountId)
    {
        // An account with no authorization entry counts as not authorized.
        return AuthorizedStatusByAccount.ContainsKey(accountId) && AuthorizedStatusByAccount[accountId].Authorized;
    }

    public IEnumerable<Guid> GetAssociatedAccountIds(Guid? accountId)
    {
        // Null and Guid.Empty yield an empty list. Any other id is always included, even if it is
        // not in Accounts.
        if (accountId is null || accountId == Guid.Empty)
            return new List<Guid>();

        List<Guid> accounts = new() { accountId.Value };
        if (Accounts.TryGetValue(accountId.Value, out Account? account) && account is not null)
        {
            accounts.AddRange(account.ChildAccountIds);
        }

        return accounts;
    }

    public IEnumerable<Account> GetAssociatedAccounts(Guid? accountId)
    {
        // Matches the account itself and its direct children. A null id matches every top-level
        // account, because their ParentAccountId is also null.
        return Accounts.Values
            .Where(x => x.ParentAccountId == accountId || x.Id == accountId)
            .ToList();
    }

    public ImportToken? GetLastImportTokenForAccount(Guid? accountId)
    {
        if (accountId is not null)
        {
            var associatedAccounts = GetAssociatedAccounts(accountId);
            // Takes the most recently Updated token among the account and its children.
            return associatedAccounts
                 .Where(x => x.LastImportToken is not null)
                 .Select(x => x.LastImportToken!)
                 .MaxBy(x => x.Updated);
        }

        return null;
    }

    public FilterItemMultiValue<Guid>? GetPlatformAccountFilter(Guid? accountId)
    {
        // Same id set as GetAssociatedAccountIds, except that Guid.Empty is not filtered out.
        if (accountId is null)
        {
            return null;
        }

        List<Guid> accountIds = new() { accountId.Value };
        if (Accounts.TryGetValue(accountId.Value, out Account? account) && account is not null)
        {
            accountIds.AddRange(account.ChildAccountIds);
        }

        return new FilterItemMultiValue<Guid>() { Values = accountIds.ToImmutableHashSet(), FieldName = "Accounts" };
    }
}
