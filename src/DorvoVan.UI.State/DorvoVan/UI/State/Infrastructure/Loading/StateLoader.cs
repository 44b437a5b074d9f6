/*
 * Loads a Fluxor state on demand while it has subscribers, and unloads it when they leave or its
 * dependencies fail. Subscribe pairs the caller's callback with a dependency-handler subscription,
 * and the first subscriber runs DependencyChangedCallback. EnsureLoad dispatches the handler's
 * load action only when the state is Unloaded, no load is in flight, someone is subscribed and the
 * dependencies pass. Every state change clears the in-flight flag, notifies subscribers and runs
 * EnsureLoad again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Actions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Infrastructure.Loading;

public class StateLoader<TState> : IStateLoader<TState> where TState : ILoadable<TState>
{
    private readonly List<StateSubscription> _subscriptions = new();

    private readonly IStateDependencyHandler<TState> _dependencyHandler;
    
    private readonly IDispatcher _dispatcher;
    private readonly IState<TState> _fluxState;
    
    /// <summary>
    /// Set when a load action is dispatched and cleared by the next state change, so repeated
    /// checks before that change do not dispatch twice.
    /// </summary>
    private volatile bool _isLoading;
    private readonly object _loadingLocker = new();

    public StateLoader(IStateDependencyHandler<TState> dependencyHandler, IDispatcher dispatcher, IState<TState> fluxState)
    {
        _dependencyHandler = dependencyHandler;
        _dispatcher = dispatcher;
        _fluxState = fluxState;
        _fluxState.StateChanged += OnStateChange;
    }

    public LoadingValue LoadingState => Value.LoadingValue;

    public TState Value => _fluxState.Value;

    private void OnStateChange(object? sender, EventArgs eventArgs)
    {
        lock(_loadingLocker)
            _isLoading = false;
            
        // Loops over a copy because a callback may dispose its subscription, which removes it from
        // the list.
        foreach (var subscription in _subscriptions.ToList())
            subscription.LoadingChangedCallback();
        
        // Re-checks after every change, so a load starts again once the state returns to
        // Unloaded.
        EnsureLoad();
    }

    private bool CanLoad() => 
        !_isLoading && LoadingState == LoadingValue.Unloaded && _subscriptions.Count > 0 && _dependencyHandler.CheckDependencies();

    private void EnsureLoad()
    {
        // Cheap check first, then the same check under the lock, so two concurrent callers cannot
        // both dispatch.
        if (!CanLoad()) return;
        
        lock(_loadingLocker)
        {
            if(CanLoad())
            {
                _isLoading = true;
                _dispatcher.Dispatch(_dependencyHandler.CreateLoadStateAction());
            }
        }
    }

    public void DependencyChangedCallback()
    {
        if (LoadingState is not LoadingValue.Loaded)
        {
            EnsureLoad();
        }
        else
        {
            // A loaded state whose dependencies now fail is unloaded; once it is not Loaded, later
            // dependency changes reach EnsureLoad instead.
            if(!_dependencyHandler.CheckDependencies())
                _dispatcher.Dispatch(new UnloadStateAction<TState>());
        }
    }
    
    public IDisposable Subscribe(Action stateChangedCallback)
    {
        var subscription = new StateSubscription
        (
            stateChangedCallback,
            Unsubscribe,
            _dependencyHandler.Subscribe(DependencyChangedCallback)
        );
        
        try
        {
            _subscriptions.Add(subscription);

            if(_subscriptions.Count == 1)
                DependencyChangedCallback();
        }
        catch
        {
            // Disposing also runs Unsubscribe, which removes the entry and dispatches an unload if
            // the list is left empty.
            subscription.Dispose();
            throw;
        }

        return subscription;
    }

    private void Unsubscribe(StateSubscription subscription)
    {
        _subscriptions.Remove(subscription);
        
        if(_subscriptions.Count == 0)
            _dispatcher.Dispatch(new UnloadStateAction<TState>());
    }

    public void Dispose()
    {
        _fluxState.StateChanged -= OnStateChange;
    }
}
