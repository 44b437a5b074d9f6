/*
 * Lets a state report its loading stage and return a value of its own type from Unload.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

public interface ILoadable
{
    LoadingValue LoadingValue { get; }
}

public interface ILoadable<out TState>: ILoadable
{
    /// <summary>
    /// The out modifier makes TState covariant, so an ILoadable of a derived state can be used
    /// where an ILoadable of its base is expected.
    /// </summary>
    TState Unload();
}
