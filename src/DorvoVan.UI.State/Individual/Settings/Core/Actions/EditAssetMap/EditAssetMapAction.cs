/*
 * Defines an immutable action record whose only payload is a required AssetMap.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;

public record EditAssetMapAction
{
    public required AssetMap AssetMap { get; init; }
}
