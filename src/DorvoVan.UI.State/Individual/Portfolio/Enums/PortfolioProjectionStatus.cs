/*
 * Projection status with explicit values. Completed is zero and so is the default.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

public enum PortfolioProjectionStatus
{
    Completed = 0,
    InProgress = 1,
    Failed = 2
}
