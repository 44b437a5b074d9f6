/*
 * Applies projection status updates only when their sequence id is not older than that of the
 * loaded asset holdings, so a late, stale update cannot overwrite newer status.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SetPortfolioProjectionStatus;

public record SetPortfolioProjectionStatusAction(PortfolioProjectionStatus Status, int? SequenceId);

public class SetPortfolioProjectionStatusReducer : Reducer<PortfolioState, SetPortfolioProjectionStatusAction>
{
    public override PortfolioState Reduce(PortfolioState state, SetPortfolioProjectionStatusAction action)
    {
        // Completed needs a strictly higher SequenceId, while Failed and InProgress accept an
        // equal one. With state at 5, Completed 5 is ignored, but Failed 5 applies and stops the
        // spin. A null action SequenceId makes the comparison false, so the state is returned
        // unchanged.
        return action.Status switch
        {
            PortfolioProjectionStatus.Completed when action.SequenceId > state.AssetHoldings.SequenceId => state with { PortfolioProjectionStatus = action.Status, SpinRefreshButtonIcon = false },
            PortfolioProjectionStatus.Failed when action.SequenceId >= state.AssetHoldings.SequenceId => state with { PortfolioProjectionStatus = action.Status, SpinRefreshButtonIcon = false },
            PortfolioProjectionStatus.InProgress when action.SequenceId >= state.AssetHoldings.SequenceId => state with { PortfolioProjectionStatus = action.Status },
            _ => state
        };
    }
}
