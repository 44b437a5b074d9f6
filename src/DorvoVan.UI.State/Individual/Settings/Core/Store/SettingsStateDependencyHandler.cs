/*
 * Ties settings loading to the individual state. Settings may load only once IndividualState is
 * Loaded, the load action carries that state's IndividualId, and subscriptions forward change
 * notifications from the individual state loader.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
public class SettingsStateDependencyHandler : IStateDependencyHandler<SettingsState> {
  private readonly IStateLoader<IndividualState> _individualState;

  public SettingsStateDependencyHandler(IStateLoader<IndividualState> individualState) {
    _individualState = individualState;
  }

  /// <summary>
  /// Reads the individual state's value, which CheckDependencies confirms is loaded.
  /// </summary>
  public object CreateLoadStateAction() =>
    new LoadSettingsActionRequest(_individualState.Value.IndividualId);

  public bool CheckDependencies() => _individualState.LoadingState == LoadingValue.Loaded;

  /// <summary>
  /// Disposing the returned group ends the single subscription to the individual state.
  /// </summary>
  public IDisposable Subscribe(Action callback) {
    return new DisposableGroup(new List<IDisposable>(1)
    { _individualState.Subscribe(callback) });
  }
}
