/*
 * Starts creating an asset map for one asset and ticker symbol. The effect sends it to the server
 * and a reducer marks settings as loading.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;

public record CreateAssetMapActionRequest : IAction
{
    public required string AssetId { get; init; }

    public required string TickerSymbol { get; init; }

    public required SettingsFilter SettingsFilter { get; init; }
}
