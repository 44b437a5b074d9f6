/*
 * Makes loading the individual state depend on the user state. The dependency check passes only
 * when the user state is Loaded. The load action carries the user's claim list, and subscribing
 * forwards user state changes to the caller's callback.
 */
using DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Core.Store;

public class IndividualStateDependencyHandler(IStateLoader<UserState> userState) : IStateDependencyHandler<IndividualState>
{
    private readonly IStateLoader<UserState> _userState = userState;

    /// <summary>
    /// ClaimList is read when this is called, so it should follow a passing CheckDependencies.
    /// </summary>
    public object CreateLoadStateAction() => new LoadIndividualRequestAction(_userState.Value.ClaimList);
    public bool CheckDependencies() => _userState.LoadingState == LoadingValue.Loaded;

    public IDisposable Subscribe(Action callback)
    {
        // Disposing the returned group ends the single user state subscription.
        return new DisposableGroup(new List<IDisposable>(1)
        {
            _userState.Subscribe(callback)
        });
    }
}
