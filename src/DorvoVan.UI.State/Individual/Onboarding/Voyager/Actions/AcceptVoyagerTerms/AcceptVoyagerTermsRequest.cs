/*
 * Request action whose TaskCompletionSource lets the code that dispatches it await a boolean
 * outcome.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;

public record AcceptVoyagerTermsRequest : IActionResult<bool>
{
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
