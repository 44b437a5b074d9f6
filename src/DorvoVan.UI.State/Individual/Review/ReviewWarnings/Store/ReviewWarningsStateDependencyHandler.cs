/*
 * Tells the state loading infrastructure when review-warnings data can load and what to dispatch
 * to load it. It waits for the individual, accounts and transaction-warnings states to be loaded,
 * and watches all three for changes.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;

public class ReviewWarningsStateDependencyHandler : IStateDependencyHandler<ReviewWarningsState>
{
    private readonly IStateLoader<IndividualState> _individualState;
    private readonly IStateLoader<AccountsState> _accountsState;
    private readonly IStateLoader<TransactionWarningsState> _transactionWarningsState;

    public ReviewWarningsStateDependencyHandler(
        IStateLoader<IndividualState> individualState,
        IStateLoader<AccountsState> accountsState,
        IStateLoader<TransactionWarningsState> transactionWarningsState)
    {
        _individualState = individualState;
        _accountsState = accountsState;
        _transactionWarningsState = transactionWarningsState;
    }

    /// <summary>
    /// Reads the three loaders' values at call time into a first-load request; InitialLoad lets the
    /// effect apply filters from the URL.
    /// </summary>
    public object CreateLoadStateAction()
    {
        return new LoadReviewWarningsTransactionsRequestAction(
            _individualState.Value.IndividualId,
            _accountsState.Value.Accounts,
            _transactionWarningsState.Value.DistinctIds
        ) {
            InitialLoad = true
        };
    }

    /// <summary>
    /// True only when all three dependency states report Loaded; any other loading value on any of
    /// them makes this false.
    /// </summary>
    public bool CheckDependencies()
    {
        return _individualState.LoadingState == LoadingValue.Loaded
               && _accountsState.LoadingState == LoadingValue.Loaded
               && _transactionWarningsState.LoadingState == LoadingValue.Loaded;
    }

    /// <summary>
    /// The same callback is subscribed to each dependency, and the three subscriptions are returned
    /// together in one DisposableGroup.
    /// </summary>
    public IDisposable Subscribe(Action callback)
    {
        return new DisposableGroup([
            _individualState.Subscribe(callback),
            _accountsState.Subscribe(callback),
            _transactionWarningsState.Subscribe(callback)
        ]);
    }
}
