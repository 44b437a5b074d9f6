/*
 * Carries the fetched missing price details, a list per key, where the keys are asset ids that the
 * effect also loads.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;

public record LoadMissingPricesAssetsAction(IImmutableDictionary<string, ImmutableList<MissingAssetPriceInfo>> MissingPricesAssets);
