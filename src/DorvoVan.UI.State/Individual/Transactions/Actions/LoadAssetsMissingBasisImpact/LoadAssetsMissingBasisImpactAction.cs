/*
 * Carries a map from asset id to a BigDecimal missing-basis impact amount, ready for dispatch.
 */
using DorvoVan.Numerics;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;

public record LoadAssetsMissingBasisImpactAction(
    IImmutableDictionary<string, BigDecimal> MissingBasisImpactForAsset);
