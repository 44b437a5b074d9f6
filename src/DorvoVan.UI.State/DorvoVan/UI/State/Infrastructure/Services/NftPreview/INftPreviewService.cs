/*
 * Returns an NFT preview for an asset. The type is fully qualified because NftPreview alone here
 * names this namespace.
 */
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Infrastructure.Services.NftPreview;

public interface INftPreviewService
{
    Task<Features.Global.Assets.Models.NftPreview> GetPreview(Asset asset, CancellationToken ct = default);
}
