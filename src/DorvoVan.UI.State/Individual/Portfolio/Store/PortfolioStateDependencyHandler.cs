/*
 * Makes loading of PortfolioState depend on IndividualState. The dependency counts as met only
 * once the individual state's loading value is Loaded. The load action carries the individual id
 * read at that moment. Subscriptions forward change callbacks from the individual state, wrapped
 * in a DisposableGroup so the caller disposes them as a single object.
 */
using System;
using System.Collections.Generic;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Store;

public class PortfolioStateDependencyHandler : IStateDependencyHandler<PortfolioState>
{
    private readonly IStateLoader<IndividualState> _individualState;

    public PortfolioStateDependencyHandler(IStateLoader<IndividualState> individualState)
    {
        _individualState = individualState;
    }

    public object CreateLoadStateAction()
    {
        // IndividualId is read when the action is created, so it reflects the individual state as
        // it stands at that moment.
        return new LoadPortfolioStateRequestAction(_individualState.Value.IndividualId);
    }

    public bool CheckDependencies()
    {
        return _individualState.LoadingState == LoadingValue.Loaded;
    }

    public IDisposable Subscribe(Action callback)
    {
        // The group holds one subscription now. Adding more dependencies here keeps a single
        // Dispose for the caller.
        return new DisposableGroup(new List<IDisposable>
            { _individualState.Subscribe(callback) });
    }
}
