/*
 * Dispatched by OnError when creating a discount code fails.
 */
namespace DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;

public record AddDiscountCodeRequestFailed;
