namespace DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

/// <summary>
/// Marks the action that loads <typeparamref name="TState"/>.
/// </summary>
public interface ILoadAction<TState> where TState : ILoadable<TState>
{
}
