namespace DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

public interface IStateDependencyHandler<TState> where TState : ILoadable<TState>
{
  /// <returns>If all the dependencies are loaded</returns>
  bool CheckDependencies();

  /// <summary>
  /// Dispose the returned handle to stop receiving callbacks.
  /// </summary>
  IDisposable Subscribe(Action callback);

  /// <summary>
  /// Returned as object, so any action type can be produced.
  /// </summary>
  object CreateLoadStateAction();
}
