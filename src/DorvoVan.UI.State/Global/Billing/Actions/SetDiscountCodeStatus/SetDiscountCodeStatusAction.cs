/*
 * Reports a discount code's new enabled flag once the toggle call has completed.
 */
namespace DorvoVan.UI.State.Features.Global.Billing.Actions.SetDiscountCodeStatus;

public record SetDiscountCodeStatusAction
{
    public string Id { get; init; } = null!;
    public bool Enabled { get; init; }
}
