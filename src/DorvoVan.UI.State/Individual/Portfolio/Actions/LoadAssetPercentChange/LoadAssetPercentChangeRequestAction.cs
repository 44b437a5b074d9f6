/*
 * Requests 24-hour percent changes for the listed asset ids.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;

public record LoadAssetPercentChangeRequestAction(ICollection<string> AssetIds);
