/*
 * Dispatches several actions one after another, in the order given. An empty array dispatches
 * nothing.
 */
using Fluxor;

namespace DorvoVan.UI.State.Extensions;

public static class DispatcherExtensions
{
    public static void BulkDispatch(this IDispatcher dispatcher, params object[] actions)
    {
        foreach (var action in actions)
            dispatcher.Dispatch(action);
    }
}
