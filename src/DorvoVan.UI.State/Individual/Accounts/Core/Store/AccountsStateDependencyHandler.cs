/*
 * Supplies the accounts store with what loading needs: a load request built from the individual's
 * id and the platform list. It checks that both the individual and platforms loaders report
 * Loaded. It also provides one subscription that runs the callback when either loader notifies.
 */
using System;
using System.Collections.Generic;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;

public class AccountsStateDependencyHandler : IStateDependencyHandler<AccountsState>
{
    private readonly IStateLoader<IndividualState> _individualState;
    private readonly IStateLoader<PlatformsState> _platformsState;

    public AccountsStateDependencyHandler(
        IStateLoader<IndividualState> individualState,
        IStateLoader<PlatformsState> platformsState)
    {
        _individualState = individualState;
        _platformsState = platformsState;
    }

    public object CreateLoadStateAction()
    {
        // Reads both loaders' current values, which CheckDependencies confirms are loaded.
        return new LoadAccountsRequestAction(_individualState.Value.IndividualId, _platformsState.Value.Platforms);
    }

    public bool CheckDependencies()
    {
        // Both must be Loaded; any other state of either one blocks loading.
        return _individualState.LoadingState == LoadingValue.Loaded
               && _platformsState.LoadingState == LoadingValue.Loaded;
    }

    public IDisposable Subscribe(Action callback)
    {
        // Wraps both subscriptions in one disposable, so the caller can release them together.
        return new DisposableGroup(new List<IDisposable>(2)
        {
            _individualState.Subscribe(callback),
            _platformsState.Subscribe(callback),
        });
    }
}
