/*
 * Names the account whose credential token request did not succeed.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;

public record CreateCredentialTokenRequestFailed
{
	public required Guid AccountId { get; init; }
}
