/*
 * Records the vote in MissingBasisWarnings as a per-asset map from warning id to helpful flag,
 * replacing any earlier vote for the same warning.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetWarningFeedback;

public class SetWarningFeedbackReducer : Reducer<TransactionWarningsState, SetWarningFeedbackAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, SetWarningFeedbackAction action)
    {
        return state with
        {
            MissingBasisWarnings = state.MissingBasisWarnings with
            {
                WarningFeedbacksByAssetId =
                    state.MissingBasisWarnings.WarningFeedbacksByAssetId.TryGetValue(action.AssetId, out var feedbacks)
                        ? state.MissingBasisWarnings.WarningFeedbacksByAssetId.SetItem(
                            action.AssetId,
                            feedbacks.SetItem(action.WarningId, action.Feedback)
                        )
                        : state.MissingBasisWarnings.WarningFeedbacksByAssetId.SetItem(
                            action.AssetId,
                            ImmutableDictionary.Create<string, bool>()
                                .Add(action.WarningId, action.Feedback)
                        ),
            }
        };
    }
}
