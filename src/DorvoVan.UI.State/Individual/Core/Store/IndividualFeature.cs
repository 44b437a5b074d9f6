/*
 * Registers the individual core state slice with Fluxor, starting from IndividualState.Empty.
 */
namespace DorvoVan.UI.State.Features.Individual.Core.Store;

using Fluxor;

public class IndividualFeature : Feature<IndividualState>
{
    public override string GetName() => "Individual - Core";
    protected override IndividualState GetInitialState() => IndividualState.Empty;
}
