/*
 * Copies the first and last name from a rename action into the individual state with a with
 * expression, leaving every other field unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.UpdateIndividualName;

public class UpdateIndividualNameRequestReducer : Reducer<IndividualState, UpdateIndividualNameAction>
{
    public override IndividualState Reduce(IndividualState state, UpdateIndividualNameAction action) =>
        state with
        {
            FirstName = action.FirstName,
            LastName = action.LastName
        };
}
