/*
 * Copies the fetched option and qualification flag into SettingsState, overwriting
 * SelectedReallocationMethod and IsQualifiedForSafeHarbor together each time the action arrives.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.GetReallocationSetting;

public class GetReallocationSettingReducer : Reducer<SettingsState, GetReallocationSetting>
{
    public override SettingsState Reduce(SettingsState state, GetReallocationSetting action)
    {
        return state with
        {
            SelectedReallocationMethod = action.SelectedOption,
            IsQualifiedForSafeHarbor = action.IsQualified
        };
    }
}
