/*
 * Result action holding the loaded asset maps keyed by id, with an empty dictionary when none are
 * set.
 */
using System.Collections.Immutable;

using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;

public record LoadSettingsAction
{
    public IImmutableDictionary<int, AssetMap> AssetMapDictionary { get; init; } = ImmutableDictionary<int, AssetMap>.Empty;
}
