/*
 * Ties the transaction-warnings load to the individual state. Loading counts as possible only once
 * that state is Loaded, and the load request carries the individual's IndividualId. Changes in the
 * individual state are passed on to the caller's callback.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public class TransactionWarningsStateDependencyHandler : IStateDependencyHandler<TransactionWarningsState>
{
    private readonly IStateLoader<IndividualState> _individualState;

    public TransactionWarningsStateDependencyHandler(IStateLoader<IndividualState> individualState)
    {
        _individualState = individualState;
    }

    public object CreateLoadStateAction()
    {
        // IndividualId is read from the individual state's current value, so the request targets
        // whichever individual is current when this is called.
        return new LoadTransactionWarningsActionRequest(_individualState.Value.IndividualId);
    }

    public bool CheckDependencies()
    {
        return _individualState.LoadingState == LoadingValue.Loaded;
    }

    public IDisposable Subscribe(Action callback)
    {
        // Disposing the returned group ends the single subscription to the individual state.
        return new DisposableGroup([_individualState.Subscribe(callback)]);
    }
}
