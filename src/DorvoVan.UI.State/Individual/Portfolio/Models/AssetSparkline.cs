/*
 * Per-asset sparkline record that tracks its loading state and SVG markup. It also exposes a
 * constant GIF data URI and a check for whether fetching is still needed.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record AssetSparkline(string AssetId) : ILoadable
{
    public LoadingValue LoadingValue { get; init; }

    public string SvgString { get; init; }

    /// <summary>
    /// This is true only while nothing is loading and no SVG exists, so a pending or finished fetch
    /// is not started again.
    /// </summary>
    public bool ShouldFetch => LoadingValue == LoadingValue.Unloaded && SvgString is null;

    public const string FallbackSparkline = "data:image/gif;base64,R0lGODlhAQABAAAAACwAAAAAAQABAAAC";
}
