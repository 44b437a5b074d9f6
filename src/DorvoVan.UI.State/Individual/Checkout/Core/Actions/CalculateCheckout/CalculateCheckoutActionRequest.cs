/*
 * Requests a checkout recalculation for Year. LoadCheckoutRequestReducer marks the state as
 * loading, and LoadCheckoutEffect calls billing. Result is completed with true on success and
 * false on handled failures.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;

public record CalculateCheckoutActionRequest(int? Year) : IActionResult<bool>
{
    public string? DiscountCode { get; init; }
    public bool DiscountCodeApplied { get; init; }
    public string? SelectedReportTierId { get; init; }
    public string? SelectedBundleReportTierId { get; init; }
    public bool IncludeExpertReview { get; init; }
    /// <summary>
    /// Each request gets a fresh TaskCompletionSource, so a caller can await the outcome of that
    /// one dispatch.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
