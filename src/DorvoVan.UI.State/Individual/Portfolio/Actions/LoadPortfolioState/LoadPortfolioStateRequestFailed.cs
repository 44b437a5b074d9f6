/*
 * Signals that loading the portfolio state failed, and carries no data.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;

public record LoadPortfolioStateRequestFailed;
