/*
 * Handles import tokens reported in the TaskInfo state by forwarding the event as a token update
 * action with no extra fields. It completes synchronously and has an empty deny list.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class FeaturesUpdatedHandler : ITokenUpdatedHandler
{
    public ImportState State => ImportState.TaskInfo;

    public Task OnEventReceived(ImportTokenUpdated @event, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new UpdateImportTokenAction(@event));

        return Task.CompletedTask;
    }

    public IEnumerable<string> RouteDenyList => Array.Empty<string>();
}
