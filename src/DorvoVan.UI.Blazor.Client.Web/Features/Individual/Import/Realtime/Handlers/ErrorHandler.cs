/*
 * Handles import tokens that enter the import-error state. It fetches the full token from the
 * transactions service and converts it to the local model. It then goes from the token's platform
 * account to that account's platform to get a platform name and a help guide link for the token's
 * import method. A failed fetch is logged and leaves those values null. Either way it dispatches a
 * token update carrying any localized message, then awaits an error modal that falls back to
 * generic text.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.APIErrorModal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;
using Microsoft.Extensions.Logging;
using Account = DorvoVan.UI.State.Features.Individual.Accounts.Core.Models.Account;
using LocalImportToken = DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportToken;
using Platform = DorvoVan.UI.State.Features.Global.Platforms.Models.Platform;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class ErrorHandler : ITokenUpdatedHandler
{
    private readonly IState<IndividualState> _individualState;
    private readonly IState<AccountsState> _accountsState;
    private readonly IState<PlatformsState> _platformsState;
    private readonly IModalService _modalService;
    private readonly ILogger _logger;
    private readonly TransactionsServiceClient _client;
    private readonly IAdapter<LocalImportToken, ImportToken> _adapter;

    public ErrorHandler(
        IState<IndividualState> individualState,
        IState<AccountsState> accountsState,
        IState<PlatformsState> platformsState,
        IModalService modalService,
        ILogger<ErrorHandler> logger,
        TransactionsServiceClient client,
        IAdapter<LocalImportToken, ImportToken> adapter)
    {
        _individualState = individualState;
        _accountsState = accountsState;
        _platformsState = platformsState;
        _modalService = modalService;
        _logger = logger;
        _client = client;
        _adapter = adapter;
    }

    /// <summary>
    /// The messaging import state this handler covers, written fully qualified.
    /// </summary>
    public DorvoVan.Messaging.TransactionsService.Enums.ImportState State => DorvoVan.Messaging.TransactionsService.Enums.ImportState.ImportError;

    /// <summary>
    /// Lists the onboarding route in this handler's deny list.
    /// </summary>
    public IEnumerable<string> RouteDenyList => new[] { "/individual/onboarding" };

    /// <summary>
    /// Returns null instead of throwing when the id is not in the loaded accounts map.
    /// </summary>
    private Account GetAccount(Guid accountId) =>
        _accountsState.Value.Accounts.ContainsKey(accountId)
            ? _accountsState.Value.Accounts[accountId]
            : null;

    /// <summary>
    /// Null when there is no platform id, for example because the account was not found, or when
    /// that platform is not loaded.
    /// </summary>
    private Platform GetPlatform(int? platformId) =>
        platformId.HasValue && _platformsState.Value.Platforms.ContainsKey(platformId.Value)
            ? _platformsState.Value.Platforms[platformId.Value]
            : null;

    public async Task OnEventReceived(ImportTokenUpdated @event, IDispatcher dispatcher)
    {
        string localizedMessage = null;
        string helpGuideUrl = null;
        string platformName = null;

        try
        {
            // Only ApiException is caught below; any other exception here propagates and skips
            // both the dispatch and the modal.
            var importToken = await _client.GetImportTokenAsync(_individualState.Value.IndividualId, @event.ImportTokenId);
            var newImportToken = _adapter.ToLocal(importToken);
            var account = GetAccount(newImportToken.PlatformAccountId);
            var platform = GetPlatform(account?.PlatformId);
            platformName = platform?.Name;
            localizedMessage = newImportToken.LocalizedMessage;
            // Null unless the platform was found and has a guide entry for this token's import
            // method.
            helpGuideUrl = platform != null && platform.HelpGuideUrls.ContainsKey(newImportToken.ImportMethod)
                ? platform.HelpGuideUrls[newImportToken.ImportMethod]
                : null;
        }
        catch (ApiException apiException)
        {
            // Logged without rethrowing, so the token update and modal still go out, with generic
            // text.
            _logger.LogError(apiException, "GetImportTokenAsync request failed.");
        }

        // Dispatched before the modal is shown; LocalizedMessage stays null when the fetch failed.
        dispatcher.Dispatch(new UpdateImportTokenAction(@event)
        {
            LocalizedMessage = localizedMessage,
        });

        var modalOptions = new ModalOptions
        {
            Width = "w-2/3 lg:w-1/3 2xl:w-1/4"
        };

        // Message falls back to generic text when no localized message came back; HelpGuideUrl and
        // PlatformName may be null.
        var modalParams = new APIErrorModalParams
        {
            Title = "Something Went Wrong",
            Message = localizedMessage ?? "Your import has failed. Please refresh the page to try again.",
            HelpGuideUrl = helpGuideUrl,
            PlatformName = platformName
        };


        // Awaits the modal; its bool result is not used.
        await _modalService.Show<APIErrorModal, APIErrorModalParams, bool>(modalParams, modalOptions);
    }
}
