/*
 * Converts an asset-service UserScopedAsset into the local UserScopedAsset model, copying fields
 * one to one, including the owner and version fields.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using UserScopedAsset = DorvoVan.UI.State.Features.Global.Assets.Models.UserScopedAsset;
using RemoteUserScopedAsset = DorvoVan.UI.API.Clients.AssetService.UserScopedAsset;

namespace DorvoVan.UI.State.Features.Global.Assets.Adapters;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public class UserScopedAssetAdapter : IAdapter<UserScopedAsset, RemoteUserScopedAsset>
{
    /// <summary>
    /// Unlike AssetAdapter, IsNft is copied from the remote rather than derived, and the logo is
    /// never replaced. A null BlockchainId stays null; any other value is cast to the local
    /// Blockchain enum.
    /// </summary>
    public UserScopedAsset ToLocal(RemoteUserScopedAsset remote) =>
        new()
        {
            DisplayName = remote.DisplayName,
            Id = remote.Id,
            LogoUrl = remote.LogoUrl,
            TickerSymbol = remote.TickerSymbol,
            IsNft = remote.IsNft,
            TokenId = remote.TokenId,
            BlockchainId = remote.BlockchainId is { } bc ? (Blockchain?)bc : null,
            BlockchainAddress = remote.BlockchainAddress,
            Created = remote.Created,
            Updated = remote.Updated,
            Version = remote.Version,
            IndividualId = remote.IndividualId
        };

    /// <summary>
    /// Conversion back to the remote type is unsupported and throws.
    /// </summary>
    public RemoteUserScopedAsset ToRemote(UserScopedAsset local) => throw new NotSupportedException();
}
