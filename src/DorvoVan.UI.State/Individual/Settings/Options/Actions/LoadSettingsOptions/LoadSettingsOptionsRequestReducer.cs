/*
 * Marks the options state as Loading when the request action is dispatched, before the effect's
 * fetch completes, and leaves all other properties unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Actions.LoadSettingsOptions;

public class LoadSettingsOptionsRequestReducer : Reducer<OptionsState, LoadSettingsOptionsRequestAction>
{
    public override OptionsState Reduce(OptionsState state, LoadSettingsOptionsRequestAction action) =>
        state with { LoadingValue = LoadingValue.Loading };
}
