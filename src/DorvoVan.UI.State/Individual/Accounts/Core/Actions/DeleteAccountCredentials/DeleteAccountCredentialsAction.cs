/*
 * Carries the ID of an account whose credentials were deleted on the server.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;

public record DeleteAccountCredentialsAction
{
    public required Guid AccountId { get; init; }
}
