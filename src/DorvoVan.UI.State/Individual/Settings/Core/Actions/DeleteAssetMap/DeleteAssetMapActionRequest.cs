/*
 * Request action that starts the delete effect for the asset map with Id.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAssetMap;

public record DeleteAssetMapActionRequest
{
    public int Id { get; init; }
}
