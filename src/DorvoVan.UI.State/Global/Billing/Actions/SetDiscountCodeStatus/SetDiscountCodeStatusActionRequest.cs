/*
 * Requests a status change for one discount code, identified by Id, and gives the wanted enabled
 * value.
 */
namespace DorvoVan.UI.State.Features.Global.Billing.Actions.SetDiscountCodeStatus;

public record SetDiscountCodeStatusActionRequest
{
    public string Id { get; init; } = null!;
    public bool Enabled { get; init; }
}
