/*
 * Requests a load of PortfolioState for one individual. Its IndividualId parameter carries a
 * DependsOn attribute naming IndividualId.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;

public record LoadPortfolioStateRequestAction([DependsOn("IndividualId")] Guid IndividualId):ILoadAction<PortfolioState>;
