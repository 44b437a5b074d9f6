/*
 * Converts MetaMask portfolio sync results from the transactions service client into local
 * PartnerSyncResult models. It copies the three ids unchanged and maps the remote status onto the
 * local enum. Conversion only runs toward the local model.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Adapters;

using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;

public class PartnerSyncResultAdapter : IAdapter<PartnerSyncResult, MetaMaskPortfolioSyncResult>
{
    public PartnerSyncResult ToLocal(MetaMaskPortfolioSyncResult remote)
    {
        return new PartnerSyncResult
        {
            Status = remote.Status switch
            {
                MetaMaskPortfolioSyncStatus.Syncing => PartnerSyncStatus.Syncing,
                MetaMaskPortfolioSyncStatus.NotSupported => PartnerSyncStatus.NotSupported,
                _ => PartnerSyncStatus.NotSupported
            },
            PlatformId = remote.PlatformId,
            ImportTokenId = remote.ImportTokenId,
            PlatformAccountId = remote.PlatformAccountId
        };
    }

    public MetaMaskPortfolioSyncResult ToRemote(PartnerSyncResult local)
    {
        // Any call throws NotSupportedException, so callers must not convert back to the remote
        // type.
        throw new NotSupportedException();
    }
}
