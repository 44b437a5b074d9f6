/*
 * Defines an action with no payload that asks a loadable state to unload. It also defines an
 * abstract reducer that answers this action by returning the state's own Unload result.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions;

public class UnloadStateAction<TState> where TState : ILoadable<TState>
{
}

public abstract class UnloadStateReducer<TState> : Reducer<TState, UnloadStateAction<TState>> where TState : ILoadable<TState>
{
    public override TState Reduce(TState state, UnloadStateAction<TState> action)
        => state.Unload();
}
