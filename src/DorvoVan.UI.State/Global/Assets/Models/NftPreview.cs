/*
 * Record pairing an NFT's image link, name, description and identifiers with a LoadingValue; its
 * string properties stay null until initialised.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Assets.Models;

public record NftPreview
{
    public LoadingValue LoadingValue { get; init; } = default!;

    public string ImageLink { get; init; } = default!;

    public string Name { get; init; } = default!;

    public string Description { get; init; } = default!;

    public string TokenId { get; init; } = default!;

    public string AssetContractAddress { get; init; } = default!;
}
