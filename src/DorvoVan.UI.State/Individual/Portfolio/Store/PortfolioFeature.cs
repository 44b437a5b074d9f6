/*
 * Registers PortfolioState as a Fluxor feature under a fixed name, starting from the empty state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Store;

public class PortfolioFeature : Feature<PortfolioState>
{
    public override string GetName() => "Individual - Portfolio - Core";

    protected override PortfolioState GetInitialState()
        => PortfolioState.Empty;
}
