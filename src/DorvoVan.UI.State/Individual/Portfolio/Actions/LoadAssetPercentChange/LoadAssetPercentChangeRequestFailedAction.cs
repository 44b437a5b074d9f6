/*
 * Signals that the percent-change request for these asset ids failed.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;

public record LoadAssetPercentChangeRequestFailedAction(ICollection<string> AssetIds);
