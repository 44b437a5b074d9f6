/*
 * Reacts to a validation error raised while creating a shared symbol setting, using a Fluxor
 * dispatcher.
 */
using DorvoVan.Messaging.TransactionsService.Events;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Realtime;

public interface ICreateSharedSymbolSettingErrorHandler
{
    Task OnEventReceived(CreateSharedSymbolSettingValidationError @event, IDispatcher dispatcher);
}
