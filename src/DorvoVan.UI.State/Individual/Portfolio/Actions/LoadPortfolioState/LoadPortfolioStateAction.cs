/*
 * Carries the saved NFT alert dismissal flag to the portfolio state reducer.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;

public record LoadPortfolioStateAction
{
    public bool UserClosedNftAlert { get; init; }
}
