/*
 * Immutable choice for one ticker; its icon checks skip first, then whether an asset is set.
 */
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers;

public class TickerSymbolSelection(string asset, bool skip)
{
    public string Asset { get; } = asset;

    public bool Skip { get; } = skip;

    public IconType Icon => Skip ? IconType.ArrowRight : string.IsNullOrEmpty(Asset) ? IconType.Close : IconType.CheckCircleFilled;
}
