/*
 * A handler tied to one import state that reacts to token-updated events through a Fluxor
 * dispatcher and exposes a list of denied routes.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;

public interface ITokenUpdatedHandler
{
    ImportState State { get; }
    IEnumerable<string> RouteDenyList { get; }
    Task OnEventReceived(ImportTokenUpdated @event, IDispatcher dispatcher);
}
