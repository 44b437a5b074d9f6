/*
 * Passes a realtime ImportTokenUpdated message to the handler registered for the message's import
 * state. TokenEventStrategy picks the handler, and the effect strips the base URI and query string
 * from the current URI. The handler is then skipped if that route is on its deny list or if no
 * handler matches.
 */
using Fluxor;
using DorvoVan.Messaging.TransactionsService.Events;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Realtime
{
    public class ImportTokenUpdatedEffect : Effect<ImportTokenUpdated>
    {
        private readonly ITokenEventStrategy _tokenEventStrategy;
        private readonly NavigationManager _navigationManager;

        public ImportTokenUpdatedEffect(
            ITokenEventStrategy tokenEventStrategy, NavigationManager navigationManager)
        {
            _tokenEventStrategy = tokenEventStrategy;
            _navigationManager = navigationManager;
        }

        public override async Task HandleAsync(ImportTokenUpdated action, IDispatcher dispatcher)
        {
            var route = _navigationManager.Uri
                .Replace(_navigationManager.BaseUri, "/")
                .Split("?")
                .FirstOrDefault();

            var handler = _tokenEventStrategy.Resolve(action.State);

            // If the current route is in the deny list, we would rather not dispatch any actions to load data
            var shouldNotLoadData = handler?.RouteDenyList.Contains(route) ?? false;
            if (handler != null && !shouldNotLoadData)
            {
                await handler.OnEventReceived(action, dispatcher);
            }
        }
    }

    public class TokenEventStrategy : ITokenEventStrategy
    {
        private readonly IEnumerable<ITokenUpdatedHandler> _handlers;

        public TokenEventStrategy(IEnumerable<ITokenUpdatedHandler> handlers)
        {
            _handlers = handlers;
        }

        public ITokenUpdatedHandler? Resolve(DorvoVan.Messaging.TransactionsService.Enums.ImportState? state)
        {
            // Handlers are searched in the order they were injected, so when two handlers share a
            // state only the first one is ever used.
            return _handlers.FirstOrDefault(h => h.State == state);
        }
    }
}
