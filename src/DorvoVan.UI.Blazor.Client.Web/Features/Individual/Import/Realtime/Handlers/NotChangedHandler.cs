/*
 * Handles import tokens reported as NotChanged by dispatching the event as a token update action
 * with no extra fields. It completes synchronously and lists the onboarding route in its deny
 * list.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class NotChangedHandler : ITokenUpdatedHandler
{
    public ImportState State => ImportState.NotChanged;

    public IEnumerable<string> RouteDenyList => new[] { "/individual/onboarding" };

    public Task OnEventReceived(ImportTokenUpdated @event, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new UpdateImportTokenAction(@event));

        return Task.CompletedTask;
    }
}
