/*
 * Handles a token update for a newly created import, reporting ImportState.Created and an empty
 * route deny list, and returns an already completed task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.AddImportToken;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;
public class CreatedHandler : ITokenUpdatedHandler
{
    public ImportState State { get; } = ImportState.Created;

    public Task OnEventReceived(ImportTokenUpdated @event, IDispatcher dispatcher)
    {
        // Uses AddImportTokenAction where the other state handlers here dispatch
        // UpdateImportTokenAction.
        dispatcher.Dispatch(new AddImportTokenAction(@event));

        return Task.CompletedTask;
    }

    public IEnumerable<string> RouteDenyList => [];
}
