/*
 * Builds the URI for fetching one NFT through a proxy host, from a chain, a contract and a token
 * identifier. WithBlockchain is the only way to create a builder: it maps the enum to a chain slug
 * and throws NotSupportedException for unmapped chains. WithContract and WithIdentifier then set
 * the remaining parts in any order, and Build checks that all three are present before composing
 * the path.
 */
using DorvoVan.UI.State.Features.Global.Assets.Enums;

using ChainType = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

namespace DorvoVan.UI.State.Infrastructure.Builders;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public sealed class OpenSeaRequestBuilder
{
    private const string Host = "https://nft-proxy.example/";
    private const string Path = "api.opensea.io";

    /// <summary>
    /// Several Ethereum variants share the "ethereum" slug, so the built path cannot tell them
    /// apart.
    /// </summary>
    private static readonly Dictionary<Blockchain, string> _supportedChainMap = new()
    {
        [ChainType.Ethereum] = "ethereum",
        [ChainType.EthereumClassic] = "ethereum",
        [ChainType.EthereumFair] = "ethereum",
        [ChainType.EthereumPoW] = "ethereum",
        [ChainType.Polygon] = "matic",
        [ChainType.Klaytn] = "klaytn",
        [ChainType.BNBBeaconChain] = "bsc",
        [ChainType.Arbitrum] = "arbitrum",
        [ChainType.ArbitrumNova] = "arbitrum_nova",
        [ChainType.Avalanche] = "avalanche",
        [ChainType.Optimism] = "optimism",
        [ChainType.Solana] = "solana",
        [ChainType.Base] = "base",
        [ChainType.Zora] = "zora",
    };

    public string Blockchain { get; private init; }
    public string Contract { get; private set; }
    public string Identifier { get; private set; }

    private OpenSeaRequestBuilder(string chain)
    {
        Blockchain = chain;
    }

    public static OpenSeaRequestBuilder WithBlockchain(Blockchain blockchain)
    {
        if (!_supportedChainMap.TryGetValue(blockchain, out var chain))
        {
            throw new NotSupportedException($"Blockchain '{blockchain}' is not supported.");
        }

        return new OpenSeaRequestBuilder(chain);
    }

    public OpenSeaRequestBuilder WithContract(string contract)
    {
        Contract = contract;
        return this;
    }

    public OpenSeaRequestBuilder WithIdentifier(string identifier)
    {
        Identifier = identifier;
        return this;
    }

    public Uri Build()
    {
        // Blockchain is always set by the private constructor, so this throws when WithContract or
        // WithIdentifier was skipped or given null.
        if (Blockchain is null || Contract is null || Identifier is null)
        {
            throw new InvalidOperationException("Blockchain, Contract and Identifier should be defined in order to be able to build an OpenSea request Uri.");
        }

        // The Path constant becomes the first segment under Host; UriBuilder replaces the path
        // Host carries.
        return new UriBuilder(Host)
        {
            Path = $"{Path}/chain/{Blockchain}/contract/{Contract}/nfts/{Identifier}",
        }.Uri;
    }
}
