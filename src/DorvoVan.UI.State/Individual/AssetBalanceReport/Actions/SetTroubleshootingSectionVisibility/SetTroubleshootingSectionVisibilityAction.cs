/*
 * Sets whether the troubleshooting section is open, replacing the flag in AssetBalanceReportState
 * with the action's Open value.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SetTroubleshootingSectionVisibility;

public record SetTroubleshootingSectionVisibilityAction
{
    public bool Open { get; init; }
}

public class SetTroubleshootingVisibilityReducer : Reducer<AssetBalanceReportState, SetTroubleshootingSectionVisibilityAction>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState                state, SetTroubleshootingSectionVisibilityAction action)
    {
        // Only this flag changes, and `with` copies the state's other members as they are.
        return state with
        {
            TroubleshootingSectionOpen = action.Open
        };
    }
}
