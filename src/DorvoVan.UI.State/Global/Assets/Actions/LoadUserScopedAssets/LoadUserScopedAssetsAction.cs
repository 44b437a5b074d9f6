/*
 * Immutable record carrying the loaded user-scoped assets and their asset view, both keyed by Id.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;

public record LoadUserScopedAssetsAction(
    IImmutableDictionary<string, UserScopedAsset> UserScopedAssets,
    IImmutableDictionary<string, Asset> Assets
);
