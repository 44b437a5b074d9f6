/*
 * Carries the new PayPal email; UpdatePromoterEffect completes Result with the outcome.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;

public record UpdatePromoterActionRequest(string PaypalEmail) : IActionResult<bool>
{
    /// <summary>
    /// Awaited by the dispatcher: true on success, false on a caught failure.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
