/*
 * Ties the filter-data load to the individual state in the same way as the warnings handler. It is
 * ready only when that state is Loaded, the load action is built from its IndividualId, and its
 * change notifications are forwarded to the callback.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public class TransactionsFilterDataStateDependencyHandler : IStateDependencyHandler<TransactionsFilterDataState>
{
    private readonly IStateLoader<IndividualState> _individualState;

    public TransactionsFilterDataStateDependencyHandler(IStateLoader<IndividualState> individualState)
    {
        _individualState = individualState;
    }

    public object CreateLoadStateAction()
    {
        // The individual id is taken at call time, so a later change of individual needs a new
        // action from this method.
        return new LoadTransactionsFilterDataRequestAction(_individualState.Value.IndividualId);
    }

    public bool CheckDependencies()
    {
        return _individualState.LoadingState == LoadingValue.Loaded;
    }

    public IDisposable Subscribe(Action callback)
    {
        // The group wraps only the individual-state subscription, so disposing it stops callbacks
        // from that one source.
        return new DisposableGroup([_individualState.Subscribe(callback)]);
    }
}
