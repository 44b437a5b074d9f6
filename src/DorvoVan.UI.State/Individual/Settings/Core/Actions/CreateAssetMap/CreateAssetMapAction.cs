/*
 * Carries the asset map the server returned so a reducer can store it in settings state.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;

public record CreateAssetMapAction : IAction
{
    public required AssetMap AssetMap { get; init; }
}
