/*
 * Maps the billing service's tier progress model onto the local BillingTierProgress record by
 * copying its five fields one to one. LoadingValue is not set here, so it keeps its default value.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Billing.Models;
using BillingTierProgressModel = DorvoVan.UI.API.Clients.BillingService.BillingTierProgress;

namespace DorvoVan.UI.State.Features.Individual.Billing.Adapter;

public class BillingTierProgressAdapter : IAdapter<BillingTierProgress, BillingTierProgressModel>
{
    public BillingTierProgress ToLocal(BillingTierProgressModel remote)
    {
        return new BillingTierProgress
        {
            Current = remote.Current,
            Threshold = remote.Threshold,
            RebatableMicroTxCount = remote.RebatableMicroTxCount,
            IsUnlimited = remote.IsUnlimited,
            TierName = remote.TierName
        };
    }
}
