/*
 * Converts CoinStats sync results from the transactions service into the local PartnerSyncResult
 * model; only that direction is supported.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Adapters;

public class CoinStatsSyncResultAdapter : IAdapter<PartnerSyncResult, CoinStatsSyncResult>
{
    public PartnerSyncResult ToLocal(CoinStatsSyncResult remote)
    {
        // The status is cast by numeric value, so both enums must keep matching underlying values
        // for each member.
        return new PartnerSyncResult
        {
            Status = (Enums.PartnerSyncStatus)remote.Status,
            PlatformId = remote.PlatformId,
            ImportTokenId = remote.ImportTokenId,
            PlatformAccountId = remote.PlatformAccountId,
        };
    }

    public CoinStatsSyncResult ToRemote(PartnerSyncResult local)
    {
        throw new NotSupportedException();
    }
}
