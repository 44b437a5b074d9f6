/*
 * Ties a subscriber's change callback to its dependency subscription and to the owner's removal
 * callback.
 */
using System;

namespace DorvoVan.UI.State.Infrastructure.Loading.Models;

public class StateSubscription : IDisposable
{
    public StateSubscription(Action loadingChangedCallback, Action<StateSubscription> unsubscribeCallback, IDisposable dependencySubscription)
    {
        LoadingChangedCallback = loadingChangedCallback;
        UnsubscribeCallback = unsubscribeCallback;
        DependencySubscription = dependencySubscription;
    }
    
    public Action LoadingChangedCallback { get; }
    
    public Action<StateSubscription> UnsubscribeCallback { get; }
    
    public IDisposable DependencySubscription { get; }

    /// <summary>
    /// Releases the dependency subscription first, then passes this instance to the unsubscribe
    /// callback so the owner can remove it from its list.
    /// </summary>
    public void Dispose()
    {
        DependencySubscription.Dispose();
        UnsubscribeCallback(this);
    }
}
