/*
 * Request action carrying an asset map's new values. The effect sends them to the server, and the
 * request reducer marks settings as loading meanwhile.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;

public record EditAssetMapActionRequest
{
    public required int Id { get; init; }
    public required string AssetId { get; init; }
    public required string TickerSymbol { get; init; }
    public required SettingsFilter SettingsFilter { get; init; }
}
