using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Adapters;

public class AssetHoldingsBreakdownEntryAdapter : IAdapter<AssetHoldingsBreakdownEntry, AssetHoldingsWalletBreakdownEntry>
{
    /// <summary>
    /// Each remote entry maps to exactly one new local entry. The model adapter calls this once per
    /// entry and then sorts the results.
    /// </summary>
    public AssetHoldingsBreakdownEntry ToLocal(AssetHoldingsWalletBreakdownEntry remote)
    {
        return new AssetHoldingsBreakdownEntry
        {
            PlatformAccountId = remote.PlatformAccountId,
            CalculatedBalance = remote.CalculatedBalance.ToDouble(),
            Allocation = remote.Allocation.ToDouble(),
        };
    }

    public AssetHoldingsWalletBreakdownEntry ToRemote(AssetHoldingsBreakdownEntry local)
    {
        throw new NotImplementedException();
    }
}
