/*
 * Requests credential deletion for an account; the effect sets Result true on success and false on
 * API failure.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;

public record DeleteAccountCredentialsActionRequest : IActionResult<bool>
{
    public required Guid AccountId { get; init; }
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
