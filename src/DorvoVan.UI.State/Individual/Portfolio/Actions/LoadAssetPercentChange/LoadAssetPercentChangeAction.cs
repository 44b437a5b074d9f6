/*
 * Action carrying fetched 24-hour percent changes, keyed by asset id.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;

public record LoadAssetPercentChangeAction(ImmutableDictionary<string, double> AssetPercentChanges);
