/*
 * Lets UnloadStateAction<ReviewWarningsState> reset ReviewWarningsState through its Unload method,
 * via the base reducer.
 */
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class ReviewWarningsStateUnloadReducer : UnloadStateReducer<ReviewWarningsState>
{
}
