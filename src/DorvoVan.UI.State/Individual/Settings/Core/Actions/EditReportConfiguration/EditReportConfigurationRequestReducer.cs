/*
 * Sets ReportConfigurationLoadingValue to Loading when an edit request is dispatched. The with
 * expression copies every other SettingsState field unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditReportConfiguration;

public class EditReportConfigurationRequestReducer : Reducer<SettingsState, EditReportConfigurationRequestAction>
{
    public override SettingsState Reduce(SettingsState state, EditReportConfigurationRequestAction action)
    {
        return state with
        {
            ReportConfigurationLoadingValue = LoadingValue.Loading
        };
    }
}
