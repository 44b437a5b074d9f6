/*
 * Pairs a fetched NFT preview with the id of its asset.
 */
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview;

public record LoadNftPreviewAction(string AssetId, NftPreview NftPreview);
