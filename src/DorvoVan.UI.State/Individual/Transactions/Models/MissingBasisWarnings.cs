using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record MissingBasisWarnings
{
    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    ///     Warnings by asset id.
    /// </summary>
    public IImmutableDictionary<string, ImmutableList<IWarning>> WarningsByAssetId { get; init; } =
        ImmutableDictionary<string, ImmutableList<IWarning>>.Empty;

    /// <summary>
    ///     Contains the types of warnings per asset id as keys and indicates if the user has give feedback
    ///     if they wanted to see the warning or wanted to ignore it.
    /// </summary>
    public IImmutableDictionary<string, IImmutableDictionary<string, bool>> WarningFeedbacksByAssetId { get; init; } =
        ImmutableDictionary<string, IImmutableDictionary<string, bool>>.Empty;

    /// <summary>
    /// Returns the first warning of exactly TWarning for the asset, or null when the asset has
    /// none.
    /// </summary>
    public TWarning GetWarning<TWarning>(string assetId) where TWarning : class, IWarning
    {
        // Guards the indexer, which would throw for an unknown asset id.
        if (!WarningsByAssetId.ContainsKey(assetId))
        {
            return null;
        }

        // Exact type match, so subclasses of TWarning are not returned.
        return WarningsByAssetId[assetId].FirstOrDefault(o => o.GetType() == typeof(TWarning)) as TWarning;
    }
}
