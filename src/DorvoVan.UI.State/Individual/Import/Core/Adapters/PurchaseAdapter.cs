/*
 * Maps a billing-service PurchaseModel onto the local Purchase record, copying date, id, year,
 * amount and invoice link.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Billing.Enums;
using DorvoVan.UI.State.Features.Individual.Billing.Models;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Adapters;

public class PurchaseAdapter : IAdapter<Purchase, PurchaseModel>
{
    public Purchase ToLocal(PurchaseModel remote)
    {
        // Status is never read from the remote model, so every mapped purchase is marked Paid.
        return new Purchase
        {
            Date = remote.PurchaseDate,
            Id = remote.Id,
            Year = remote.Year,
            AmountInCents = remote.AmountInCents,
            Status = BillingStatusEnum.Paid,
            HostedInvoiceUrl = remote.HostedInvoiceUrl
        };
    }
}
