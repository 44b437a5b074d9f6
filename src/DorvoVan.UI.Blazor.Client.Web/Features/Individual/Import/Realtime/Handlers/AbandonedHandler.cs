/*
 * Handles a token update for an abandoned import by dispatching an UpdateImportTokenAction built
 * from the event; State reports ImportState.Abandoned and RouteDenyList is empty on every read.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;
public class AbandonedHandler : ITokenUpdatedHandler
{
    public ImportState State { get; } = ImportState.Abandoned;

    public IEnumerable<string> RouteDenyList => [];

    public Task OnEventReceived(ImportTokenUpdated @event, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new UpdateImportTokenAction(@event));

        // No asynchronous work happens here, so an already completed task is returned.
        return Task.CompletedTask;
    }
}
