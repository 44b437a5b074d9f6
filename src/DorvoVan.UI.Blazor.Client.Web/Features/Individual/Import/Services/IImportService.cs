/*
 * Declares what the import screens call to create, select, connect, sync, disconnect and delete
 * accounts and to open their modals. Most members return a Task for callers to await, but
 * CreateAccount, SelectAccount and CancelImport return void.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;

using System.Collections.Immutable;
using UI.State.Features.Individual.Accounts.Core.Models;
using UI.State.Features.Global.Platforms.Models;
using UI.State.Features.Individual.Import.Core.Enums;

/// <summary>
/// Account and import operations behind the import screens. Each Open method shows the matching
/// modal.
/// </summary>
public interface IImportService
{
    void CreateAccount(int platformId);

    /// <summary>
    /// The sub-account ids arrive as an immutable list, so the implementation cannot alter the
    /// caller's collection.
    /// </summary>
    Task DeleteSubAccount(Guid parentAccountId, IImmutableList<Guid> accountIds, Action onResponse);

    void SelectAccount(Guid accountId);

    /// <summary>
    /// Tokens come as a set, so each id appears at most once.
    /// </summary>
    void CancelImport(IImmutableSet<Guid> importTokenIds);

    Task Connect(Platform platform, Guid accountId);

    Task Sync(Platform platform, Guid accountId);

    /// <summary>
    /// Unlike Connect and Sync, Disconnect takes the whole Account rather than its id.
    /// </summary>
    Task Disconnect(Platform platform, Account account);

    Task GetAuthorizationStatus(Guid accountId, ImportMethodType type);

    Task OpenEditAccountModal(Guid accountId, string accountName);

    Task OpenDeleteAccountModal(Guid accountId);

    Task OpenWalletImportModal(Guid accountId);

    Task OpenImportHistoryModal(Guid accountId);

    /// <summary>
    /// The only modal opener that returns a value, a bool.
    /// </summary>
    Task<bool> OpenCancelImportModal();

    Task OpenBlockchainImportModal();

    Task OpenAddAccountModal(bool navigateToImportPage = false);

    Task OpenDeleteSubAccountModal(Guid accountId, string accountName);

    Task DeleteAccountCredentials(Guid accountId);

    Task OpenOAuthImportModal(Platform platform, Guid accountId);

    Task OpenApiImportModal(Platform platform, Guid accountId);

    /// <summary>
    /// Needs only the platform, while the OAuth and API import modals also take an account id.
    /// </summary>
    Task OpenFileImportModal(Platform platform);
}
