/*
 * Carries the platform and the sent and received asset lists that a classification graphic reads;
 * every member may be null.
 */
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class ClassificationArgs
{
    public Platform? Platform { get; init; }

    public IEnumerable<Asset?>? SentAssetList { get; init; }

    public IEnumerable<Asset?>? ReceivedAssetList { get; init; }
}
