/*
 * Declares the PortfolioState unload reducer; Reduce is inherited and calls Unload.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class PortfolioStateUnloadReducer : UnloadStateReducer<PortfolioState>
{
}
