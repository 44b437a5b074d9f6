/*
 * Registers a Fluxor feature for the review-warnings state slice, with a display name and an
 * empty, unloaded starting state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;


public class ReviewWarningsFeature : Feature<ReviewWarningsState>
{
    public override string GetName() => "Individual - Review Warnings";


    protected override ReviewWarningsState GetInitialState() =>
        ReviewWarningsState.Empty;
}
