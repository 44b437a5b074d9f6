/*
 * Resolves related entities across the platforms, accounts and assets Fluxor states: the accounts
 * and platforms of a transaction, the platform of an account, and the blockchain of a transaction
 * record. Each method reads the current state values when called. Ids that are not found are
 * skipped or turned into null rather than thrown on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Services;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public class StateUtils : IStateUtils
{
    private IState<PlatformsState> _platformsState;
    private IState<AccountsState> _accountsState;
    private IState<AssetsState> _assetsState;

    public StateUtils(
        IState<PlatformsState> platformsState,
        IState<AccountsState> accountsState,
        IState<AssetsState> assetsState)
    {
        _platformsState = platformsState;
        _accountsState = accountsState;
        _assetsState = assetsState;
    }

    /// <summary>
    /// Adds one platform per resolved account, in account order. Two accounts on the same platform
    /// therefore add that platform twice.
    /// </summary>
    public IReadOnlyList<Platform> GetPlatformsForTransaction(Transaction transaction)
    {
        var platforms = new List<Platform>();

        var accounts = GetAccountsForTransaction(transaction).ToList();
        if (accounts.Count == 0)
        {
            return platforms;
        }

        foreach (var account in accounts)
        {
            if (_platformsState.Value.Platforms.TryGetValue(account.PlatformId, out var platform))
            {
                platforms.Add(platform);
            }
        }

        return platforms;
    }

    public IEnumerable<Account> GetAccountsForTransaction(Transaction transaction)
    {
        var accounts = new List<Account>();
        // A null or empty id list yields an empty list.
        if (transaction.PlatformAccountIds?.Any() != true)
        {
            return accounts;
        }

        foreach (var accountId in transaction.PlatformAccountIds)
        {
            if (_accountsState.Value.Accounts.TryGetValue(accountId, out var account))
            {
                accounts.Add(account);
            }
        }

        return accounts;
    }

    /// <summary>
    /// Returns null if either the account or its platform is missing from state.
    /// </summary>
    public Platform? GetPlatformForAccount(Guid accountId)
    {
        if (!_accountsState.Value.Accounts.TryGetValue(accountId, out var account) || account is null)
        {
            return null;
        }
        if (!_platformsState.Value.Platforms.TryGetValue(account.PlatformId, out var platform) || platform is null)
        {
            return null;
        }

        return platform;
    }
    
    public Blockchain? GetBlockchainPlatformForRecord(TransactionRecord record)
    {
        // The platform's blockchain takes precedence. If OtherPlatformId is null, -1 is used as
        // the lookup key. When the lookup fails or GetBlockchain gives null, the asset's
        // BlockchainId is used, and the result is null when neither is found.
        return (_platformsState.Value.Platforms.TryGetValue(record.OtherPlatformId ?? -1, out var platform) ? platform.GetBlockchain() : null) ?? _assetsState.Value.GetAsset(record.Asset)?.BlockchainId;
    }
}
