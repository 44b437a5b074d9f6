/*
 * Marks individual loading as started; LoadIndividualReducer later sets it to loaded.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;

public class LoadIndividualRequestReducer : Reducer<IndividualState, LoadIndividualRequestAction>
{
    public override IndividualState Reduce(IndividualState state, LoadIndividualRequestAction requestAction) =>
        state with { LoadingValue = LoadingValue.Loading };
}
