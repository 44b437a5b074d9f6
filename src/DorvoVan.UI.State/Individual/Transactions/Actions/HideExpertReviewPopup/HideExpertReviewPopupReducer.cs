/*
 * Hides the expert review popup by copying TransactionWarningsState with ExpertReviewInfoVisible
 * set to false; other fields carry over, and repeating the action changes nothing more.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.HideExpertReviewPopup;

public class HideExpertReviewPopupReducer : Reducer<TransactionWarningsState, HideExpertReviewPopupAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, HideExpertReviewPopupAction action)
    {
        return state with { ExpertReviewInfoVisible = false };
    }
}
