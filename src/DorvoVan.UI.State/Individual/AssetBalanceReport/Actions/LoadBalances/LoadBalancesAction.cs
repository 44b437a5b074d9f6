/*
 * Carries balance report entries from the service, keyed by transaction id, for
 * LoadBalancesReducer to merge into state.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalances;

public record LoadBalancesAction(
    IImmutableDictionary<long, AssetBalanceReportEntry> Entries
);
