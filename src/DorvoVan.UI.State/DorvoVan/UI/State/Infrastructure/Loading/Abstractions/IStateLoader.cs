/*
 * Loaders expose a loading stage and a typed value. Callers subscribe for change callbacks through
 * a disposable handle, and loaders can be told when a dependency changes.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

public interface IStateLoader
{
    LoadingValue LoadingState { get; }

    /// <summary>
    /// Disposing the returned handle is how a subscriber stops receiving state-changed callbacks.
    /// </summary>
    IDisposable Subscribe(Action stateChangedCallback);
    void DependencyChangedCallback();
}

public interface IStateLoader<out TState>: IStateLoader where TState : ILoadable<TState>
{
    TState Value { get; }
    
}
