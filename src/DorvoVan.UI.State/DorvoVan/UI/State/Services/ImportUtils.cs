/*
 * Finds the automatic import tokens for an account and starts imports, reading the accounts and
 * import-token Fluxor states and dispatching actions rather than doing the import work itself.
 * StartImport is the entry point. API and OAuth first need authorization, taken from the cached
 * account flag or else requested through a dispatched action whose result is awaited. Partner
 * imports go to a strategy resolved by platform id. Blockchain imports run for each child account
 * with a stored blockchain address, or for the account itself when it has no children. Platform
 * lookup goes through IStateUtils.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Messaging.Import;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.StartAutomaticImport;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Services;

public class ImportUtils : IImportUtils
{
    private readonly IState<AccountsState> _accountsState;
    private readonly IState<ImportTokenState> _importTokenState;
    private readonly IStateUtils _stateUtils;
    private readonly IDispatcher _dispatcher;
    private readonly IPartnerStrategy _partnerStrategy;

    public ImportUtils(
        IState<AccountsState> accountsState,
        IStateUtils stateUtils,
        IDispatcher dispatcher,
        IPartnerStrategy partnerStrategy,
        IState<ImportTokenState> importTokenState)
    {
        _accountsState = accountsState;
        _stateUtils = stateUtils;
        _dispatcher = dispatcher;
        _partnerStrategy = partnerStrategy;
        _importTokenState = importTokenState;
    }
    
    /// <summary>
    /// Returns the account's first active token whose method is one of the platform's automatic
    /// methods. If there is none, it takes the first child account, in ChildAccountIds order, that
    /// has an active blockchain token. It returns null when the account or its platform is unknown.
    /// </summary>
    public ImportToken? GetTokenForAccount(Guid accountId)
    {
        var platform = _stateUtils.GetPlatformForAccount(accountId);
        if (platform is null)
        {
            return null;
        }

        // Manual is dropped so that only tokens from automatic imports can match.
        var methods = platform.ImportMethodTypes.Where(
            x => x != ImportMethodType.Manual).ToList();
        var tokenForAccount = _importTokenState.Value.GetActiveImportTokensForAccount(accountId)
            .FirstOrDefault(t => methods.Any(m => m == t.ImportMethod));
        
        if (tokenForAccount is not null)
        {
            return tokenForAccount;
        }
        
        // The account record is needed here only for its child ids; the earlier platform lookup
        // already found the account through IStateUtils.
        if (!_accountsState.Value.Accounts.TryGetValue(accountId, out var account) || account is null)
        {
            return null;
        }
        
        // fall back to child account tokens
        return account.ChildAccountIds.Select(childAccountId => 
            _importTokenState.Value.GetActiveImportTokensForAccount(childAccountId).
                FirstOrDefault(o => o.ImportMethod == ImportMethodType.Blockchain))
            .FirstOrDefault(token => token is not null);
    }

    /// <summary>
    /// Unlike GetTokenForAccount, this does not filter by import method. It gathers every active
    /// token of the account and of its direct children. An unknown account yields an empty set
    /// rather than null.
    /// </summary>
    public IImmutableSet<ImportToken> GetTokensForAccount(Guid accountId)
    {
        if (!_accountsState.Value.Accounts.TryGetValue(accountId, out var account) || account is null)
        {
            return ImmutableHashSet<ImportToken>.Empty;
        }
        
        // A token counts as active when its state is in Constants.ActiveStates.
        return _importTokenState.Value.ImportTokens.Values
            .Where(o => (o.PlatformAccountId == accountId || 
                         account.ChildAccountIds.Contains(o.PlatformAccountId)) && 
                        Constants.ActiveStates.Contains(o.State))
            .ToImmutableHashSet();
    }

    /// <summary>
    /// The three Start*Import methods differ only in ImportMethod. Handlers of
    /// StartAutomaticImportAction do the actual import.
    /// </summary>
    public void StartOAuthImport(Guid accountId, DateTimeOffset? importStartDate)
    {
        _dispatcher.Dispatch(new StartAutomaticImportAction
        {
            AccountId = accountId,
            ImportStartDate = importStartDate,
            ImportMethod = ImportMethodType.OAuth
        });
    }

    public void StartApiImport(Guid accountId, DateTimeOffset? importStartDate)
    {
        _dispatcher.Dispatch(new StartAutomaticImportAction
        {
            AccountId = accountId,
            ImportStartDate = importStartDate,
            ImportMethod = ImportMethodType.API
        });
    }

    public void StartBlockchainImport(Guid accountId, DateTimeOffset? importStartDate)
    {
        _dispatcher.Dispatch(new StartAutomaticImportAction
        {
            AccountId = accountId,
            ImportStartDate = importStartDate,
            ImportMethod = ImportMethodType.Blockchain
        });
    }
    
    /// <summary>
    /// The import is keyed by platform, not by account; the resolved strategy's click handler does
    /// the work.
    /// </summary>
    public async Task StartPartnerImport(int platformId)
    {
        await _partnerStrategy.Resolve(platformId).ImportCardOnClickMethod();
    }

    /// <summary>
    /// The action carries its own Result task, which completes when the request is handled.
    /// Dispatch must come before the await, or the await would never finish.
    /// </summary>
    public async Task<bool> GetAuthorizationStatus(Guid accountId, ImportMethodType type)
    {
        var authStatusRequestAction = new GetAuthStatusActionRequest
        {
            AccountId = accountId
        };

        _dispatcher.Dispatch(authStatusRequestAction);
        return await authStatusRequestAction.Result.Task;
    }

    public async Task StartImport(Account account,
        ImportMethodType importMethodType,
        DateTimeOffset? importStartDate)
    {
        // Methods without a case, such as Manual, fall through and start nothing.
        switch (importMethodType)
        {
            case ImportMethodType.API or ImportMethodType.OAuth:
            {
                // The cached flag is checked first, so an already authorized account needs no
                // status request.
                var authStatus = _accountsState.Value.GetAccountIsAuthorized(account.Id);
                
                if (!authStatus)
                {
                    var accountIsAuthorized = await GetAuthorizationStatus(account.Id, importMethodType);
                    if (!accountIsAuthorized)
                    {
                        // Leaves the switch with no import started when authorization is refused.
                        break;
                    }
                }

                if (importMethodType == ImportMethodType.API)
                {
                    StartApiImport(account.Id, importStartDate);
                }
                else
                {
                    StartOAuthImport(account.Id, importStartDate);
                }
                break;
            }
            case ImportMethodType.Partner:
                await StartPartnerImport(account.PlatformId);
                break;
            case ImportMethodType.Blockchain:
            {
                // A parent with children is never imported itself. Each child needs its own
                // blockchain address, and children without one are skipped silently.
                if (account.ChildAccountIds.Any())
                {
                    foreach (var childAccountId in account.ChildAccountIds.Where(HasValidCredentials))
                    {
                        StartBlockchainImport(childAccountId, importStartDate);
                    }
                }
                else if (HasValidCredentials(account.Id))
                {
                    StartBlockchainImport(account.Id, importStartDate);
                }

                break;
            }
        }
    }
    
    /// <summary>
    /// A null platform gives a null Type and lands in default, returning false.
    /// </summary>
    public bool SyncAvailable(Platform? platform)
    {
        switch (platform?.Type)
        {
            case PlatformType.Exchange:
            {
                // Only the first automatic method decides. An exchange whose first method is not
                // API, OAuth or Partner reports no sync even if a later one is.
                var importMethod = platform.AutomaticImportMethodTypes.FirstOrDefault();

                if (importMethod is 
                    ImportMethodType.API or 
                    ImportMethodType.OAuth or 
                    ImportMethodType.Partner)
                {
                    return true;
                }

                return false;
            }
            case PlatformType.Blockchain:
                return true;
            default:
                return false;
        }
    }

    public bool HasValidCredentials(Guid accountId)
    {
        if (_accountsState.Value.CredentialsByAccount.TryGetValue(accountId, out var resource))
        {
            // Either a missing Value or no BlockchainAddress token gives null here, which counts
            // as invalid, as does an empty address.
            var blockchainAddress = resource.Value?.CredentialTokens.FirstOrDefault(
                token => token.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString())?.Value;
            return !string.IsNullOrEmpty(blockchainAddress);
        }

        return false;
    }
}
