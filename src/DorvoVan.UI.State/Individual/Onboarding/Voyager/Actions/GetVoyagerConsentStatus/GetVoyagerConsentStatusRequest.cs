/*
 * Starts the consent lookup; the fresh TaskCompletionSource on each instance lets the caller await
 * the approval result.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;

public record GetVoyagerConsentStatusRequest : IActionResult<bool>
{
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
