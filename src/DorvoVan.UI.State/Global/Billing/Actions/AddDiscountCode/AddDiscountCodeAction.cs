/*
 * Carries the discount code the server created, for the reducer to store.
 */
using DorvoVan.UI.State.Features.Global.Billing.Models;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;

public record AddDiscountCodeAction
{
    public DiscountCode DiscountCode { get; init; }
}
