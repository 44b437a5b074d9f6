namespace DorvoVan.UI.State.Features.Global.Billing.Actions.SetDiscountCodeStatus;

/// <summary>
/// Carries only the id, since a failure needs nothing but clearing that code's loading flag.
/// </summary>
public record SetDiscountCodeStatusFailedAction
{
    public string Id { get; init; } = null!;
}
