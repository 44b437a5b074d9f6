/*
 * Carries loaded assets keyed by string id as an immutable dictionary.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

public record LoadAssetsAction(IImmutableDictionary<string, Asset> Assets);
