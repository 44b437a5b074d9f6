/*
 * Signals that creating an asset map failed, so the loading state can end.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;

public record CreateAssetMapActionRequestFailed;
