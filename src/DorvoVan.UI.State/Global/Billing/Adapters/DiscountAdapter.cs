/*
 * Converts billing-service discount models into local DiscountCode records, and only in that
 * direction.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Billing.Models;

namespace DorvoVan.UI.State.Features.Global.Billing.Adapters;

public class DiscountAdapter : IAdapter<DiscountCode, DiscountModel>
{
    /// <inheritdoc />
    public DiscountCode ToLocal(DiscountModel remote)
    {
        // DiscountPercent goes through Convert.ToDecimal, so a remote 12.5 becomes 12.5m; the
        // other fields are copied as they are.
        return new DiscountCode
        {
            Id = remote.Id,
            Code = remote.Code,
            DiscountPercent = Convert.ToDecimal(remote.DiscountPercent),
            IsEnabled = remote.IsEnabled,
            UseCount = remote.UseCount,
        };
    }

    /// <inheritdoc />
    public DiscountModel ToRemote(DiscountCode local)
    {
        // Converting back to the remote model always throws.
        throw new NotSupportedException();
    }
}
