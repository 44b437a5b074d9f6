/*
 * Requests the NFT preview for the given asset.
 */
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview;

public record LoadNftPreviewActionRequest(Asset Asset);
