/*
 * Fluxor effect that runs whenever a CreateSharedSymbolSettingValidationError action is
 * dispatched. It logs the event, then passes the action and the dispatcher to every registered
 * ICreateSharedSymbolSettingErrorHandler.
 */
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Realtime;

public class CreateSharedSymbolSettingErrorEffect: Effect<CreateSharedSymbolSettingValidationError> 
{
  private ILogger<TransactionSettingsChangedEffect> _logger;
  private IEnumerable<ICreateSharedSymbolSettingErrorHandler> _handlers;
  
  public CreateSharedSymbolSettingErrorEffect(ILogger<TransactionSettingsChangedEffect> logger,
    IEnumerable<ICreateSharedSymbolSettingErrorHandler> handlers)
  {
    _logger = logger;
    _handlers = handlers;
  }
  
  public override async Task HandleAsync(CreateSharedSymbolSettingValidationError action, IDispatcher dispatcher)
  {
    _logger.LogInformation("[Realtime] - Event received for CreateSharedSymbolSettingValidationError");

    // Handlers are awaited one at a time in enumeration order, so a handler that throws stops the
    // ones after it.
    foreach (var handler in _handlers)
    {
      await handler.OnEventReceived(action, dispatcher);
    }
  }
}
