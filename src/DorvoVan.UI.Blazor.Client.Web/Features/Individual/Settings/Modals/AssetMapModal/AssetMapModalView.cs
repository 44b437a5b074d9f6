/*
 * Carries data into and out of the asset-map modal: AssetMapParameters holds the title and
 * optional pre-filled values, and AssetMapResult reports either a cancel or the chosen asset,
 * ticker and platform filter.
 */
using DorvoVan.Common;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.AssetMapModal;

public record AssetMapParameters
{
    public string Title { get; }
    public string AssetId { get; }
    public string AlternateTickerSymbol { get; }
    public List<int> PlatformIds { get; }

    /// <summary>
    /// Title-only form; AssetId, AlternateTickerSymbol and PlatformIds stay null, so the form
    /// starts empty.
    /// </summary>
    public AssetMapParameters(string title)
    {
        Title = title;
    }

    public AssetMapParameters(string title, string assetId, string alternateTickerSymbol, List<SupportedPlatform> platformIds)
    {
        Title = title;
        AssetId = assetId;
        AlternateTickerSymbol = alternateTickerSymbol;
        // Stores each SupportedPlatform as its integer value for the form; a null list stays null
        // instead of throwing.
        PlatformIds = platformIds?.Select(x => (int)x).ToList();
    }
}

public class AssetMapResult
{
    public bool Canceled { get; }
    public string Asset { get; }
    public string TickerSymbol { get; }
    public SettingsFilter SettingsFilter { get; }

    /// <summary>
    /// A canceled result leaves Asset, TickerSymbol and SettingsFilter null.
    /// </summary>
    public AssetMapResult(bool canceled)
    {
        Canceled = canceled;
    }
    
    public AssetMapResult(string asset, string tickerSymbol, SettingsFilter settingsFilter)
    {
        Canceled = false;
        Asset = asset;
        TickerSymbol = tickerSymbol;
        SettingsFilter = settingsFilter;
    }
}
