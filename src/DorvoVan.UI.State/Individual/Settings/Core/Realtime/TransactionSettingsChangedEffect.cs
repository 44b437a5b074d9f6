/*
 * Fluxor effect for TransactionSettingsChanged that reloads the individual's settings only while
 * the user is on the advanced settings page. It does so by dispatching LoadSettingsActionRequest
 * with the action's IndividualId, and otherwise does nothing.
 */
using DorvoVan.Messaging.TransactionsService.Features.Settings;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Realtime;

public class TransactionSettingsChangedEffect : Effect<TransactionSettingsChanged>
{
  private readonly ILogger<TransactionSettingsChangedEffect> _logger;
  private readonly NavigationManager _navigationManager;

  public TransactionSettingsChangedEffect(
    ILogger<TransactionSettingsChangedEffect> logger,
    NavigationManager navigationManager
  )
  {
    _logger = logger;
    _navigationManager = navigationManager;
  }

  public override Task HandleAsync(TransactionSettingsChanged action, IDispatcher dispatcher)
  {
    _logger.LogInformation("[Realtime] - Event received for TransactionSettingsChanged");

    // Turns the absolute URI into a root-relative path without its query; e.g. base "<base>/" and
    // URI "<base>/individual/settings/advanced?tab=1" give "/individual/settings/advanced".
    var currentPath = _navigationManager.Uri
      .Replace(_navigationManager.BaseUri, "/")
      .Split("?")
      .FirstOrDefault();
    // The comparison is exact and case-sensitive, so a trailing slash or a "#" fragment prevents
    // the reload.
    if (currentPath == "/individual/settings/advanced")
    {
      dispatcher.Dispatch(new LoadSettingsActionRequest(action.IndividualId));
    }

    return Task.CompletedTask;
  }
}
