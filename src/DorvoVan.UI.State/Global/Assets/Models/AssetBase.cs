/*
 * Base record holding the required Id and the optional display, blockchain and NFT fields that
 * Asset and UserScopedAsset share.
 */
using DorvoVan.UI.State.Features.Global.Assets.Enums;

namespace DorvoVan.UI.State.Features.Global.Assets.Models;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public abstract record AssetBase
{
    public required string Id { get; init; }

    public string LogoUrl { get; init; } = default!;

    public string TickerSymbol { get; init; } = default!;

    public string DisplayName { get; init; } = default!;

    public Blockchain? BlockchainId { get; init; }

    /// <summary>
    /// Null unless initialised; Asset.IsNative treats a set BlockchainId with a null address as
    /// native.
    /// </summary>
    public string BlockchainAddress { get; init; } = default!;

    public string TokenId { get; init; } = default!;

    public bool IsNft { get; init; }
}
