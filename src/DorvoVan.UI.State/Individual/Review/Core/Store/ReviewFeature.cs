/*
 * Registers the Fluxor feature that holds ReviewState under the name "Individual - Review",
 * starting from ReviewState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Store;

public class ReviewFeature : Feature<ReviewState>
{
    public override string GetName()
    {
        return "Individual - Review";
    }

    protected override ReviewState GetInitialState()
    {
        return ReviewState.Empty;
    }
}
