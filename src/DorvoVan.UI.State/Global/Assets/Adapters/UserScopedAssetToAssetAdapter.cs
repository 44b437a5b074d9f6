/*
 * Builds a local Asset view from an asset-service UserScopedAsset, in one direction only; ToRemote
 * throws NotSupportedException.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using LocalAsset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;
using RemoteUserScopedAsset = DorvoVan.UI.API.Clients.AssetService.UserScopedAsset;

namespace DorvoVan.UI.State.Features.Global.Assets.Adapters;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public class UserScopedAssetToAssetAdapter : IAdapter<LocalAsset, RemoteUserScopedAsset>
{
    /// <summary>
    /// Only identity, display and chain fields are copied; Standards, Verified, Rank and IsFiat are
    /// not set here, so they keep whatever the Asset model initializes them to.
    /// </summary>
    public LocalAsset ToLocal(RemoteUserScopedAsset remote) =>
        new()
        {
            Id = remote.Id,
            DisplayName = remote.DisplayName,
            LogoUrl = remote.LogoUrl,
            TickerSymbol = remote.TickerSymbol,
            IsNft = remote.IsNft,
            TokenId = remote.TokenId,
            BlockchainId = remote.BlockchainId is { } bc ? (Blockchain?)bc : null,
            BlockchainAddress = remote.BlockchainAddress
        };

    public RemoteUserScopedAsset ToRemote(LocalAsset local) => throw new NotSupportedException();
}
