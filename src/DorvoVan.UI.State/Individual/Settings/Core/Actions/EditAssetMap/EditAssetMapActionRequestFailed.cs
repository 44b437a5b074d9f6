/*
 * Failure action for an asset map edit; its reducer only ends loading.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;

public record EditAssetMapActionRequestFailed
{
    public int Id { get; init; }
}
