/*
 * Immutable record for one discount code; billing state stores these keyed by Id.
 */
namespace DorvoVan.UI.State.Features.Global.Billing.Models;

public record DiscountCode
{
    public string Id { get; init; } = null!;

    public string Code { get; init; } = null!;

    public decimal DiscountPercent { get; init; }

    public bool IsEnabled { get; init; }

    public long UseCount { get; init; }
}
