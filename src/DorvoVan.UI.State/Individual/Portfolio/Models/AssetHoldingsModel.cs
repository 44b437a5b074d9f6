using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record AssetHoldingsModel
{
    /// <summary>
    /// This is the copy constructor used by `with`, and each property must be listed here or it is
    /// lost on copy.
    /// </summary>
    protected AssetHoldingsModel(AssetHoldingsModel original)
    {
        UpdateAtUtc = original.UpdateAtUtc;
        AssetHoldingsLiveReportVersion = original.AssetHoldingsLiveReportVersion;
        CurrentLiveReportVersion = original.CurrentLiveReportVersion;
        SequenceId = original.SequenceId;
        TotalItemCount = original.TotalItemCount;
        Entries = original.Entries;
        CurrentNftCount = original.CurrentNftCount;
    }

    public AssetHoldingsModel()
    {
        // Entries starts empty rather than null, so callers can count or enumerate a fresh model
        // directly.
        Entries = ImmutableList<AssetHoldingsEntry>.Empty;
    }

    /// <summary>
    /// The utc time that this model was updated at
    /// </summary>
    public DateTimeOffset? UpdateAtUtc { get; init; }

    /// <summary>
    /// The dataVersion on the live report we're retrieving these holdings from.
    /// </summary>
    public int AssetHoldingsLiveReportVersion { get; init; }

    /// <summary>
    /// Compared with AssetHoldingsLiveReportVersion, this can show whether the loaded holdings lag
    /// behind the latest report version.
    /// </summary>
    public int CurrentLiveReportVersion { get; init; }

    public int SequenceId { get; init; }

    /// <summary>
    /// The total number of items on the server, which may be less than the items that has loaded on the client due to unloaded entries
    /// and different page sizes.
    /// </summary>
    public int TotalItemCount { get; init; }

    public IImmutableList<AssetHoldingsEntry> Entries { get; init; }

    public int CurrentNftCount { get; init; }
}
