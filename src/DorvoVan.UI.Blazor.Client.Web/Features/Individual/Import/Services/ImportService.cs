/*
 * Gathers the import feature's account and import operations behind IImportService. Each operation
 * dispatches a Fluxor action, opens a modal through IModalService or calls IImportUtils, and some
 * combine these. Request actions that expose a Result task are awaited, so a callback or snackbar
 * follows only once the outcome is known. Connect, Sync and Disconnect branch on the platform type
 * and, for exchanges, on the first automatic import method, then call the matching modal or import
 * start. The class keeps no state beyond its injected services.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.AddAccount;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ApiImport;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.BlockchainImport;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.DeleteAccount;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.DeleteSubAccounts;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.EditAccount;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.FileImport;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ImportHistory;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.OAuthImport;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.WalletImport;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateAccount;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteSubAccounts;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.EditAccount;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.SetImportFile;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.CancelImport;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;

public class ImportService(IDispatcher dispatcher, IModalService modalService, ISnackbarService snackbarService, NavigationManager navigator, IImportUtils importUtils) : IImportService
{
    private readonly IDispatcher _dispatcher = dispatcher;
    private readonly IModalService _modalService = modalService;
    private readonly NavigationManager _navigator = navigator;
    private readonly ISnackbarService _snackbarService = snackbarService;
    private readonly IImportUtils _importUtils = importUtils;

    /// <summary>
    /// Only dispatches the request; nothing here waits for the outcome or reports it.
    /// </summary>
    public void CreateAccount(int platformId)
    {
        _dispatcher.Dispatch(new CreateAccountActionRequest
        {
            PlatformId = platformId
        });
    }

    /// <summary>
    /// Dispatches the delete request and waits on its Result task. onResponse runs only when that
    /// task yields true, so a false result skips it without any message. If the task never
    /// completes, this call never returns.
    /// </summary>
    public async Task DeleteSubAccount(Guid parentAccountId, IImmutableList<Guid> accountIds, Action onResponse)
    {
        var action = new DeleteSubAccountsActionRequest
        {
            ParentAccountId = parentAccountId,
            AccountIdsToDelete = accountIds
        };

        _dispatcher.Dispatch(action);

        var success = await action.Result.Task;

        if (success) 
        {
            onResponse();
        }
    }

    public void SelectAccount(Guid accountId)
    {
        _dispatcher.Dispatch(new SelectAccountAction
        {
            Id = accountId
        });
    }

    /// <summary>
    /// Follows the same wait-on-Result pattern as DeleteSubAccount, but both outcomes end in a
    /// snackbar: Success or Danger.
    /// </summary>
    public async Task DeleteAccountCredentials(Guid accountId)
    {
        var action = new DeleteAccountCredentialsActionRequest
        {
            AccountId = accountId
        };

        _dispatcher.Dispatch(action);

        var success = await action.Result.Task;

        if (success)
        {
            _snackbarService.Add("Exchange disconnected.", DisplayType.Success);
        }
        else
        {
            _snackbarService.Add("Failed to delete credentials.", DisplayType.Danger);
        }
    }

    /// <summary>
    /// Despite its name this also starts the import. When authorized, API and OAuth accounts start
    /// one with a default second argument and return early. An unauthorized account, or an
    /// authorized one of another method type such as Partner, falls through to the warning
    /// snackbar.
    /// </summary>
    public async Task GetAuthorizationStatus(Guid accountId, ImportMethodType type)
    {
        var authorized = await _importUtils.GetAuthorizationStatus(accountId, type);

        if (authorized)
        {
            if (type == ImportMethodType.API)
            {
                _importUtils.StartApiImport(accountId, default);
                return;
            }
            if (type == ImportMethodType.OAuth)
            {
                _importUtils.StartOAuthImport(accountId, default);
                return;
            }
        }

        _snackbarService.Add("Automatic re-sync error, please select the account and check credentials.", DisplayType.Warning);
    }

    /// <summary>
    /// All given token ids go out in one action; an empty set is dispatched as is.
    /// </summary>
    public void CancelImport(IImmutableSet<Guid> importTokenIds)
    {
        _dispatcher.Dispatch(new CancelImportAction
        {
            ImportTokenIds = importTokenIds
        });
    }

    /// <summary>
    /// The edit is dispatched only when the modal was not canceled, and it uses the name the modal
    /// returned.
    /// </summary>
    public async Task OpenEditAccountModal(Guid accountId, string accountName)
    {
        var result = await _modalService.Show<EditAccountModal, EditAccountModal.Parameters, Modals.EditAccount.Result>(
            new EditAccountModal.Parameters(accountId, accountName),
            DefaultOptions.Standard);

        if (!result.Canceled)
        {
            _dispatcher.Dispatch(new EditAccountActionRequest
            {
                Id = accountId,
                Name = result.Name
            });
        }
    }

    /// <summary>
    /// The modal's bool result is awaited but not used here; this method dispatches nothing itself.
    /// </summary>
    public async Task OpenDeleteAccountModal(Guid accountId)
    {
        await _modalService.Show<DeleteAccountModal, DeleteAccountModal.Parameters, bool>(
            new DeleteAccountModal.Parameters(accountId),
            DefaultOptions.Standard);
    }

    public async Task OpenWalletImportModal(Guid accountId)
    {
        await _modalService.Show<WalletImportModal, WalletImportModal.Parameters, bool>(
            new WalletImportModal.Parameters(accountId), WalletImportModal.DefaultOptions);
    }

    public async Task OpenImportHistoryModal(Guid accountId)
    {
        await _modalService.Show<ImportHistoryModal, ImportHistoryModal.Parameters, bool>(
            new ImportHistoryModal.Parameters(accountId), ImportHistoryModal.DefaultOptions);
    }

    /// <summary>
    /// Only asks for confirmation: the text is fixed, the style is Warning, and the modal's bool
    /// answer is returned to the caller. This method does not cancel anything itself.
    /// </summary>
    public async Task<bool> OpenCancelImportModal()
    {
        var title = "Cancel Import?";
        var content = "Are you sure you want to cancel? Any transactions imported so far will not be saved.";
        var confirmButtonText = "Cancel Import";

        var parameters = new ConfirmationParameters(title, content, confirmButtonText, DisplayType.Warning, false, "");

        return await _modalService.Show<ConfirmationModal, ConfirmationParameters, bool>(parameters, DefaultOptions.Standard);
    }

    /// <summary>
    /// Takes no account id and passes no parameters, unlike the wallet and API modals.
    /// </summary>
    public async Task OpenBlockchainImportModal()
    {
        await _modalService.Show<BlockchainImportModal, bool>(BlockchainImportModal.DefaultOptions);
    }

    /// <summary>
    /// A canceled modal returns before anything else, so neither navigation nor account creation
    /// happens. Otherwise navigation, when asked for, runs before CreateAccount dispatches the
    /// chosen platform.
    /// </summary>
    public async Task OpenAddAccountModal(bool navigateToImportPage)
    {
        var result = await _modalService.Show<AddAccountModal, AddAccountModal.Parameters, Modals.AddAccount.Result>(
            new AddAccountModal.Parameters(),
            AddAccountModal.DefaultOptions);

        if (result.Canceled) { return; }

        if (navigateToImportPage)
        {
            _navigator.NavigateTo("/individual/import");
        }

        CreateAccount(result.PlatformId);
    }

    public async Task OpenDeleteSubAccountModal(Guid accountId, string accountName)
    {
        await _modalService.Show<DeleteSubAccountsModal, DeleteSubAccountsModal.Parameters, bool>(
            new DeleteSubAccountsModal.Parameters(accountId, accountName),
            DeleteSubAccountsModal.DefaultOptions);
    }

    /// <summary>
    /// The auth URL load is dispatched before the modal is shown, and the modal's result is
    /// discarded.
    /// </summary>
    public async Task OpenOAuthImportModal(Platform platform, Guid accountId)
    {
        _dispatcher.Dispatch(new LoadImportAuthUrlRequestAction
        {
            AccountId = accountId
        });

        await _modalService.Show<OAuthImportModal, OAuthImportModal.Parameters, Modals.OAuthImport.Result>(
            new OAuthImportModal.Parameters(platform, accountId),
            OAuthImportModal.DefaultOptions);
    }

    public async Task OpenApiImportModal(Platform platform, Guid accountId)
    {
        await _modalService.Show<ApiImportModal, ApiImportModal.Parameters, Modals.ApiImport.Result>(
            new ApiImportModal.Parameters(platform, accountId),
            ApiImportModal.DefaultOptions);
    }

    public async Task OpenFileImportModal(Platform platform)
    {
        var options = FileImportModal.DefaultOptions;

        await _modalService.Show<FileImportModal, FileImportModal.Parameters, Modals.FileImport.Result>(
            new FileImportModal.Parameters(platform),
            options);

        // Give the modal animation time to finish clean up
        await Task.Delay((int)options.AnimationDuration);

        // Resets upload state to no id, zero progress and NotStarted, whatever the modal returned.
        _dispatcher.Dispatch(new SetImportFileAction
        {
            ImportFileUploadId = null,
            ImportFileUploadProgress = 0,
            ImportFileUploadStatus = FileUploadStatus.NotStarted
        });
    }

    /// <summary>
    /// Blockchain opens the blockchain modal without using accountId, wallets open the wallet
    /// modal, exchanges branch on their first automatic import method, and any other type does
    /// nothing.
    /// </summary>
    public async Task Connect(Platform platform, Guid accountId)
    {
        switch (platform.Type)
        {
            case PlatformType.Blockchain:
                await OpenBlockchainImportModal();
                break;
            case PlatformType.Exchange:
                // Only the first listed method counts. An empty list yields the enum's default
                // value, which starts something only if that value is API, Partner or OAuth;
                // otherwise nothing happens.
                switch (platform.AutomaticImportMethodTypes.FirstOrDefault())
                {
                    case ImportMethodType.API:
                        await OpenApiImportModal(platform, accountId);
                        break;
                    case ImportMethodType.Partner:
                        // Partner imports go by platform id rather than account id.
                        await _importUtils.StartPartnerImport(platform.Id);
                        break;
                    case ImportMethodType.OAuth:
                        await OpenOAuthImportModal(platform, accountId);
                        break;
                }
                break;
            case PlatformType.Wallet:
                await OpenWalletImportModal(accountId);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unlike Connect, blockchain accounts and exchange API or OAuth accounts start importing
    /// directly through IImportUtils with no modal. Partner and wallets behave as in Connect, and
    /// other types do nothing.
    /// </summary>
    public async Task Sync(Platform platform, Guid accountId)
    {
        switch (platform.Type)
        {
            case PlatformType.Blockchain:
                {
                    _importUtils.StartBlockchainImport(accountId, default);
                    break;
                }
            case PlatformType.Exchange:
                switch (platform.AutomaticImportMethodTypes.FirstOrDefault())
                {
                    case ImportMethodType.API:
                        _importUtils.StartApiImport(accountId, default);
                        break;
                    case ImportMethodType.Partner:
                        await _importUtils.StartPartnerImport(platform.Id);
                        break;
                    case ImportMethodType.OAuth:
                        _importUtils.StartOAuthImport(accountId, default);
                        break;
                }
                break;
            case PlatformType.Wallet:
                await OpenWalletImportModal(accountId);
                break;
        }
    }

    /// <summary>
    /// Exchanges and blockchains drop their stored credentials and get a snackbar either way.
    /// Wallets instead open the sub-account deletion modal with the account's id and name, and
    /// other types do nothing.
    /// </summary>
    public async Task Disconnect(Platform platform, Account account)
    {
        switch (platform.Type)
        {
            case PlatformType.Exchange:
            case PlatformType.Blockchain:
                await DeleteAccountCredentials(account.Id);
                break;
            case PlatformType.Wallet:
                await OpenDeleteSubAccountModal(account.Id, account.Name);
                break;
            default:
                break;
        }
    }
}
