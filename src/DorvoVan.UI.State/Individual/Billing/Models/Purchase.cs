/*
 * Local record for one billing purchase, with the amount held in whole cents.
 */
using DorvoVan.UI.State.Features.Individual.Billing.Enums;

namespace DorvoVan.UI.State.Features.Individual.Billing.Models;

public record Purchase : IComparable<Purchase>
{
    public string? Id { get; init; }
    
    public DateTimeOffset Date { get; init; }
    
    public int? Year { get; init; }
    
    public BillingStatusEnum Status { get; init; }
    
    public long AmountInCents { get; init; }

    public string? HostedInvoiceUrl { get; init; }

    /// <summary>
    /// Orders purchases by Date alone and dereferences other, so it must not be null.
    /// </summary>
    public int CompareTo(Purchase? other) => Date.CompareTo(other!.Date);
}
