/*
 * Asks to load missing-basis impact for one individual. Asset ids default to an empty set, not
 * null, and the silent flag and the initial asset id are optional.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;

public record LoadAssetsMissingBasisImpactActionRequest(Guid IndividualId)
{
    public IImmutableSet<string> AssetIds { get; init; } = ImmutableHashSet<string>.Empty;
    public bool SilentLoad { get; init; } = false;
    public string? InitialAssetId { get; init; } = null;
}
