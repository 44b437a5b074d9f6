/*
 * Links a ticker symbol and asset identifier to a settings filter; every member except Id must be
 * set at creation.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

public record AssetMap
{
    public int Id { get; init; }
    public required string TickerSymbol { get; init; }
    public required string AssetId { get; init; }
    public required SettingsFilter SettingsFilter { get; init; }
}
