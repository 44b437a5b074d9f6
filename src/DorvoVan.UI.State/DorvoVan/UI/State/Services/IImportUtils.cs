/*
 * Import helpers for accounts. They start imports by method or by partner platform, check
 * authorization and credentials, and read the import tokens held for an account.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;

namespace DorvoVan.UI.State.Services;

public interface IImportUtils
{
    /// <summary>
    /// The start date is optional and defaults to null, so callers may omit it.
    /// </summary>
    Task StartImport(Account account, ImportMethodType importMethodType, DateTimeOffset? importStartDate = null);
    Task StartPartnerImport(int platformId);
    Task<bool> GetAuthorizationStatus(Guid accountId, ImportMethodType type);
    /// <summary>
    /// These per-method starters return void, unlike the Task-returning starters above, so callers
    /// cannot await their completion.
    /// </summary>
    void StartOAuthImport(Guid accountId, DateTimeOffset? importStartDate = null);
    void StartApiImport(Guid accountId, DateTimeOffset? importStartDate = null);
    void StartBlockchainImport(Guid accountId, DateTimeOffset? importStartDate = null);
    bool SyncAvailable(Platform platform);
    bool HasValidCredentials(Guid accountId);
    ImportToken GetTokenForAccount(Guid accountId);
    /// <summary>
    /// Returns every token for the account as an immutable set, which callers cannot modify.
    /// </summary>
    System.Collections.Immutable.IImmutableSet<ImportToken> GetTokensForAccount(Guid accountId);
}
