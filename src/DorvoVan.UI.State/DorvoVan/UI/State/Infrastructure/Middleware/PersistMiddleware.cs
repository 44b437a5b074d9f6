/*
 * Writes chosen properties of Fluxor feature states to a storage service whenever those states
 * change. During store initialization, a state type marked Persist tracks all its public
 * properties except those marked SkipPersist. Any other state tracks only its Persist-marked
 * properties and is skipped if it has none. Tracked features get a StateChanged handler, and their
 * property names are kept by feature name. On a change, a state that exposes a LoadingValue is
 * saved only once it is Loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Services.StateStorage;
using Fluxor;
using Newtonsoft.Json;

namespace DorvoVan.UI.State.Infrastructure.Middleware;

public class PersistMiddleware : Fluxor.Middleware
{
    private readonly IStateStorageService _stateStorageService;
    private readonly IList<IStore> _stores;

    /// <summary>
    /// Keyed by feature name; Add throws if two tracked features, even from different stores, share
    /// a name.
    /// </summary>
    internal Dictionary<string, HashSet<string>> _trackedProperties = new();

    public PersistMiddleware(IStateStorageService stateStorageService)
    {
        _stateStorageService = stateStorageService;
        _stores = new List<IStore>();
    }

    public override async Task InitializeAsync(IDispatcher dispatcher, IStore store)
    {
        await base.InitializeAsync(dispatcher, store);
        
        _stores.Add(store);

        foreach(var feature in store.Features.Values)
        {
            var properties = GetFeatureProperties(feature);

            if(feature.GetStateType().IsDefined(typeof(PersistAttribute), inherit: false))
            {
                // Deferred query, evaluated again for every property that the Contains filter
                // below tests.
                var skipTrackerProperties = properties.Where(x => x.IsDefined(typeof(SkipPersistAttribute), inherit: false));
                
                feature.StateChanged += Feature_StateChanged;
                
                _trackedProperties.Add(feature.GetName(), 
                    properties
                        .Where(x => !skipTrackerProperties.Contains(x))
                        .Select(x => x.Name)
                        .ToHashSet());
            }
            else
            {
                var trackedProperties = properties.Where(x => x.IsDefined(typeof(PersistAttribute), inherit: false)).Select(x => x.Name).ToHashSet();

                if(trackedProperties.Any())
                {
                    feature.StateChanged += Feature_StateChanged;
                    _trackedProperties.Add(feature.GetName(), trackedProperties);
                }
            }
        }
    }

    public void Dispose()
    {
        foreach(var store in _stores)
            foreach(var feature in store.Features.Values)
                if(_trackedProperties.ContainsKey(feature.GetName())) feature.StateChanged -= Feature_StateChanged;
    }
    
    /// <summary>
    /// Declared async void, so whatever raises StateChanged does not wait for the save to finish.
    /// </summary>
    private async void Feature_StateChanged(object? sender, EventArgs e)
    {
        if(sender is not IFeature feature || !_trackedProperties.ContainsKey(feature.GetName()))
            return;

        if(StateIsILoadableAndNotLoaded(feature))
            return;

        // Reflects the state type again and keeps the PropertyInfos whose names were recorded at
        // initialization.
        var trackedPropertyInfos = GetFeatureProperties(feature).Where(x => _trackedProperties[feature.GetName()].Contains(x.Name)).ToList();
        await _stateStorageService.SetStateAsync(feature, trackedPropertyInfos);
    }

    private bool StateIsILoadableAndNotLoaded(IFeature feature)
    {
        // A missing LoadingValue property, or one of another type, makes the state count as
        // loaded, so it gets saved.
        object? stateLoadingValue = GetFeatureProperties(feature).FirstOrDefault(x => x.Name == "LoadingValue")?.GetValue(feature.GetState());

        if(stateLoadingValue is LoadingValue loadingValue)
            return loadingValue != LoadingValue.Loaded;

        return false;
    }

    private static PropertyInfo[] GetProperties(Type type) => type.GetProperties();

    private static PropertyInfo[] GetFeatureProperties(IFeature feature) => GetProperties(feature.GetStateType());
}
