/*
 * Tells the loading system how to load OptionsState: it starts a load by sending a
 * LoadSettingsOptionsRequestAction. The state has no dependencies to check or watch.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Options.Actions.LoadSettingsOptions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System;
using System.Collections.Generic;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Store;

public class OptionsStateDependencyHandler : IStateDependencyHandler<OptionsState>
{
    public object CreateLoadStateAction() => new LoadSettingsOptionsRequestAction();

    /// <summary>
    /// Always true, so a load is never held back waiting on other state.
    /// </summary>
    public bool CheckDependencies() => true;

    /// <summary>
    /// With nothing to watch, this returns a group holding no subscriptions.
    /// </summary>
    public IDisposable Subscribe(Action callback)
        => new DisposableGroup(new List<IDisposable>(0));
}
