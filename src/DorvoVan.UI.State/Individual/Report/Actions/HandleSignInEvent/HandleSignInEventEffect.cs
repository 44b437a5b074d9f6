/*
 * Fluxor effect that, for each HandleSignInEventAction, runs the first injected sign-in handler
 * whose Event equals the action's event. When no handler matches, the action is ignored.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Report.Enums;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.HandleSignInEvent;

public class HandleSignInEventEffect : Effect<HandleSignInEventAction>
{
    private readonly IEnumerable<ISignInEventHandler> _handlers;

    public HandleSignInEventEffect(IEnumerable<ISignInEventHandler> handlers)
    {
        _handlers = handlers;
    }

    public override async Task HandleAsync(HandleSignInEventAction action, IDispatcher dispatcher)
    {
        // Only the first match runs, in the injected sequence's order, so further handlers
        // registered for the same event are skipped.
        var handler = _handlers.FirstOrDefault(h => h.Event == action.Event);
        if (handler is not null)
        {
            await handler.Invoke();
        }
    }
}
