/*
 * Success action dispatched after the server deletes an asset map, keyed by Id.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAssetMap;

public record DeleteAssetMapAction
{
    public int Id { get; init; }
};
