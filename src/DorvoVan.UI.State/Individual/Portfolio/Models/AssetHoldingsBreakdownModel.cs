/*
 * Carries the per-account breakdown for one required AssetId, along with a SequenceId and a
 * loading status. Entries start empty until they are filled.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record AssetHoldingsBreakdownModel
{
    public required string AssetId { get; init; }

    public int SequenceId { get; init; }

    public IImmutableList<AssetHoldingsBreakdownEntry> Entries { get; init; } =
        ImmutableList<AssetHoldingsBreakdownEntry>.Empty;

    public LoadingValue LoadingValue { get; init; } = new();
}
