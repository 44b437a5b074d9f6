/*
 * Converts an asset-service Asset into the local Asset model, in one direction only. It turns a
 * missing standards set into an empty one and derives the NFT flag. That flag also selects a fixed
 * logo URL in place of the remote one.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Constants;
using LocalAsset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;
using RemoteAsset = DorvoVan.UI.API.Clients.AssetService.Asset;

namespace DorvoVan.UI.State.Features.Global.Assets.Adapters;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public class AssetAdapter : IAdapter<LocalAsset, RemoteAsset>
{
    public LocalAsset ToLocal(RemoteAsset remote)
    {
        // Null standards become an empty set, so the Any check below and the copied Standards
        // never see null.
        var standards = remote.Standards ?? ImmutableHashSet<AssetType>.Empty;
        // An asset counts as an NFT if it has a non-empty TokenId or any ERC721/ERC1155 standard;
        // e.g. TokenId "" with Standards {ERC1155} is an NFT, while TokenId null with null
        // Standards is not.
        var isNft = !string.IsNullOrEmpty(remote.TokenId)
                    || standards.Any(o => Constants.Constants.NftAssetTypes.Contains(o));
        return new LocalAsset
        {
            DisplayName = remote.DisplayName,
            Id = remote.Id,
            LogoUrl = isNft ? "https://imagedelivery.net/ACCOUNT_HASH" +
                              "/141eee69-780d-4a8f-37fa-8f414ad8f000/public" : remote.LogoUrl,
            TickerSymbol = remote.TickerSymbol,
            Standards = standards.ToImmutableHashSet(),
            IsNft = isNft,
            TokenId = remote.TokenId,
            BlockchainId = remote.BlockchainId is { } bc ? (Blockchain?)bc : null,
            BlockchainAddress = remote.BlockchainAddress,
            Verified = remote.Verified,
            Rank = remote.Rank,
            IsFiat = remote.IsFiat
        };
    }

    /// <summary>
    /// Only the remote-to-local direction is supported; calling this throws NotSupportedException.
    /// </summary>
    public RemoteAsset ToRemote(LocalAsset local) => throw new NotSupportedException();
}
