/*
 * Applies a successful options load. The five option sets from the action replace those in
 * OptionsState, with AllocationMethods stored as ReallocationMethods, and LoadingValue becomes
 * Loaded. The with expression keeps all other state properties.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Actions.LoadSettingsOptions;

public class LoadSettingsOptionsReducer : Reducer<OptionsState, LoadSettingsOptionsAction>
{
    public override OptionsState Reduce(OptionsState state, LoadSettingsOptionsAction action) =>
        state with
        {
            CalculationMethods = action.CalculationMethods,
            Countries = action.Countries,
            FiatCurrencies = action.FiatCurrencies,
            TimeZones = action.TimeZones,
            ReallocationMethods = action.AllocationMethods,
            LoadingValue = LoadingValue.Loaded
        };
}
