/*
 * Carries Last4, ZipCode and an optional VoyagerAccountId, plus a TaskCompletionSource a sender
 * can await for a bool outcome.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;

public class LinkVoyagerAccountActionRequest : IActionResult<bool>
{
    public required string Last4 { get; init; }
    public required string ZipCode { get; init; }
    public Guid? VoyagerAccountId { get; init; }

    public TaskCompletionSource<bool> Result { get; init; } = new();
}
