/*
 * Ties billing state to user state. Billing counts as ready to load only once user state reports
 * Loaded. The load action is built from the current user claim list. Subscribing forwards user
 * state change notifications to the given callback.
 */
using DorvoVan.UI.State.Features.Individual.Billing.Actions.LoadBilling;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Billing.Store;

public class BillingStateDependencyHandler : IStateDependencyHandler<BillingState>
{
    private readonly IStateLoader<UserState> _userState;

    public BillingStateDependencyHandler(IStateLoader<UserState> userState) => _userState = userState;

    public object CreateLoadStateAction() => new LoadBillingRequestAction(_userState.Value.ClaimList);

    public bool CheckDependencies() => _userState.LoadingState == LoadingValue.Loaded;

    /// <summary>
    /// Disposing the returned group ends the single user state subscription.
    /// </summary>
    public IDisposable Subscribe(Action callback) => new DisposableGroup(new List<IDisposable>(1) 
    {
        _userState.Subscribe(callback)
    });
}
