/*
 * Request to fetch balance entries for given transactions of one asset, optionally limited to a
 * platform account.
 */
using System.Collections.Generic;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalances;

public record LoadBalancesRequest(
    IReadOnlyCollection<long> TransactionIds,
    string AssetId,
    Guid? PlatformAccountId
);
