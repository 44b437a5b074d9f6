/*
 * Registers the expert-review checkout state slice with Fluxor under a display name, starting from
 * the empty state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;

public class ExpertReviewCheckoutFeature : Feature<ExpertReviewCheckoutState>
{
    public override string GetName() => "Individual - Expert Review Checkout";

    protected override ExpertReviewCheckoutState GetInitialState() => ExpertReviewCheckoutState.Empty;
}
