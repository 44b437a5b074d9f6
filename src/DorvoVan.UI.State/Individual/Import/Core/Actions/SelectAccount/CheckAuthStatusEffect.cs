/*
 * Dispatches GetAuthStatusActionRequest for a selected account when its platform supports API
 * imports, and logs when the account or its platform cannot be found in state.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using Fluxor;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;

/// <summary>
/// Runs on every SelectAccountAction and asks for the auth status only when the account's platform
/// imports over an API.
/// </summary>
public class CheckAuthStatusEffect : Effect<SelectAccountAction>
{
    private readonly IState<AccountsState> _accountsState;
    private readonly IState<PlatformsState> _platformsState;
    private readonly ILogger<CheckAuthStatusEffect> _logger;

    public CheckAuthStatusEffect(IState<AccountsState> accountsState,
        IState<PlatformsState> platformsState, ILogger<CheckAuthStatusEffect> logger)
    {
        _accountsState = accountsState;
        _platformsState = platformsState;
        _logger = logger;
    }

    public override Task HandleAsync(SelectAccountAction action, IDispatcher dispatcher)
    {
        // A cleared selection has no account to check.
        if (!action.Id.HasValue)
        {
            return Task.CompletedTask;
        }

        // The platform lookup runs only if the account was found, so account is non-null when its
        // PlatformId is read.
        if (!_accountsState.Value.Accounts.TryGetValue(action.Id.Value, out var account) ||
            !_platformsState.Value.Platforms.TryGetValue(account!.PlatformId, out var platform))
        {
            _logger.LogInformation($"Unable to resolve platform for account: '{action.Id?.ToString() ?? "<Unknown>"}'.");
            return Task.CompletedTask;
        }

        // One API entry is enough; a platform listing both API and Blockchain still qualifies.
        var hasRelevantImportMethod = platform!.ImportMethodTypes.Any(o =>
            o is ImportMethodType.API);

        if (!hasRelevantImportMethod)
        {
            return Task.CompletedTask;
        }

        // Id is known to have a value here because of the first check.
        dispatcher.Dispatch(new GetAuthStatusActionRequest() { AccountId = action.Id.Value });
        return Task.CompletedTask;
    }
}
