/*
 * Three reducers track TaxReportSettingsLoadingValue through a save: the request sets it to
 * Loading, and both success and failure set it back to Loaded. No other SettingsState field is
 * touched.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveSettings;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditReportConfiguration;

public class SaveSettingsRequestReducer : Reducer<SettingsState, SaveSettingsActionRequest>
{
    public override SettingsState Reduce(SettingsState state, SaveSettingsActionRequest action)
    {
        return state with
        {
            TaxReportSettingsLoadingValue = LoadingValue.Loading
        };
    }
}

public class SaveSettingsReducer : Reducer<SettingsState, SaveSettingsAction>
{
    public override SettingsState Reduce(SettingsState state, SaveSettingsAction action)
    {
        return state with
        {
            TaxReportSettingsLoadingValue = LoadingValue.Loaded
        };
    }
}

/// <summary>
/// Failure resets the value to Loaded, the same as success, so the loading indicator clears. This
/// field does not distinguish a failed save from a successful one.
/// </summary>
public class SaveSettingsFailedReducer : Reducer<SettingsState, SaveSettingsRequestFailed>
{
    public override SettingsState Reduce(SettingsState state, SaveSettingsRequestFailed action)
    {
        return state with
        {
            TaxReportSettingsLoadingValue = LoadingValue.Loaded
        };
    }
}
