/*
 * Links loading of ReviewState to the individual and accounts states. The review can load only
 * when both report Loaded, and a change in either calls the supplied callback. The load action it
 * builds is an initial review transactions request that carries the individual id and accounts
 * read from those states.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Store;

public class ReviewStateDependencyHandler : IStateDependencyHandler<ReviewState>
{
    private readonly IStateLoader<IndividualState> _individualState;
    private readonly IStateLoader<AccountsState> _accountsState;

    public ReviewStateDependencyHandler(
        IStateLoader<IndividualState> individualState,
        IStateLoader<AccountsState> accountsState)
    {
        _individualState = individualState;
        _accountsState = accountsState;
    }

    public object CreateLoadStateAction()
    {
        // Values are read when this is called, so the request reflects whatever both states hold
        // at that moment.
        return new LoadReviewTransactionsActionRequest(
            IndividualId: _individualState.Value.IndividualId,
            Accounts: _accountsState.Value.Accounts)
        {
            InitialLoad = true
        };
    }

    public bool CheckDependencies() =>
        _individualState.LoadingState == LoadingValue.Loaded &&
        _accountsState.LoadingState == LoadingValue.Loaded;

    /// <summary>
    /// The same callback is subscribed to both states, and the two subscriptions come back wrapped
    /// in one disposable group.
    /// </summary>
    public IDisposable Subscribe(Action callback)
    {
        return new DisposableGroup(new List<IDisposable>
        {
            _individualState.Subscribe(callback),
            _accountsState.Subscribe(callback)
        });
    }
}
