/*
 * An empty record dispatched when a missing-basis impact load fails.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;

public record LoadAssetsMissingBasisImpactActionRequestFailed();
