/*
 * Dispatched when deleting an account's credentials fails, carrying that account's ID.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;

public record DeleteAccountCredentialsRequestFailed
{
    public required Guid AccountId { get; init; }
}
