/*
 * Lets IndividualState be unloaded through UnloadStateAction, handing the work to its Unload
 * method.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class IndividualStateUnloadReducer : UnloadStateReducer<IndividualState>
{
}
