/*
 * Hides the missing basis troubleshooting popup by setting ShowMissingBasisTroubleshootingPopup to
 * false in a copy of TransactionWarningsState; every other field carries over unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.HideMCBTroubleshootPopup;

public class HideMCBTroubleshootPopupReducer : Reducer<TransactionWarningsState, HideMCBTroubleshootPopupAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, HideMCBTroubleshootPopupAction action)
    {
        return state with { ShowMissingBasisTroubleshootingPopup = false };
    }
}
