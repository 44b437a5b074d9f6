using DorvoVan.UI.API.Clients.AssetService;

namespace DorvoVan.UI.State.Features.Global.Assets.Constants;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

internal static class Constants
{
    /// <summary>
    /// Blockchains on which NFTs are recognised. The set is read-only, so lookups are plain
    /// membership checks.
    /// </summary>
    internal static readonly IReadOnlySet<Blockchain> NftBlockchains =
        new HashSet<Blockchain>()
        {
            Blockchain.Ethereum,
            Blockchain.EthereumClassic,
            Blockchain.EthereumFair,
            Blockchain.EthereumPoW,
            Blockchain.Polygon,
            Blockchain.Klaytn,
            Blockchain.BNBBeaconChain,
            Blockchain.Arbitrum,
            Blockchain.ArbitrumNova,
            Blockchain.Optimism,
            Blockchain.Base,
            Blockchain.Zora
        };

    /// <summary>
    /// Token standards that make an asset count as an NFT in the asset adapter, even without a
    /// token id.
    /// </summary>
    internal static readonly IReadOnlySet<AssetType> NftAssetTypes =
        new HashSet<AssetType>()
        {
            AssetType.ERC721,
            AssetType.ERC1155
        };
    
    /// <summary>
    /// Standards kept apart from NFT handling; nothing here adds them to the NFT standards set.
    /// The asset service's AssetType has none of them (no Stargate LP standards), so it is empty.
    /// </summary>
    internal static readonly IReadOnlySet<AssetType> UnsupportedNftAssetTypes =
        new HashSet<AssetType>();
}
