/*
 * Unload reducer for ReviewState; the inherited Reduce swaps in the result of
 * ReviewState.Unload().
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class ReviewStateUnloadReducer : UnloadStateReducer<ReviewState>
{
}
