/*
 * Reports that the NFT preview for an asset could not be obtained.
 */
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview;

public record LoadNftPreviewRequestFailed(Asset Asset);
