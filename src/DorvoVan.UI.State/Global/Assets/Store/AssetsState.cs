/*
 * Immutable store state for assets, NFT previews and user-scoped assets, each keyed by string,
 * with separate loading markers and a loading counter; reducers replace it through
 * with-expressions rather than mutating it.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Store;

using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System.Collections.Immutable;

public record AssetsState
{
    public IImmutableDictionary<string, Asset> Assets { get; init; }

    public IImmutableDictionary<string, NftPreview> NftPreviews { get; init; }

    public IImmutableDictionary<string, UserScopedAsset> UserScopedAssets { get; init; }

    public LoadingValue LoadingValue { get; init; }

    public LoadingValue UserScopedAssetsLoadingValue { get; init; }

    public int LoadingCount { get; init; }

    public static AssetsState Empty => new();

    /// <summary>
    /// Every dictionary starts empty, so lookups on a fresh state never meet null.
    /// </summary>
    public AssetsState()
    {
        Assets = ImmutableDictionary<string, Asset>.Empty;
        NftPreviews = ImmutableDictionary<string, NftPreview>.Empty;
        UserScopedAssets = ImmutableDictionary<string, UserScopedAsset>.Empty;
    }

    /// <summary>
    /// A null or empty id returns null without a lookup; an unknown id also yields null.
    /// </summary>
    public Asset GetAsset(string id) =>
        string.IsNullOrEmpty(id) ? null : this.Assets.GetValueOrDefault(id);
}
