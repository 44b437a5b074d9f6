/*
 * Result of an account authorization attempt, with an optional message.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;

public record AccountAuthorizationResult {
	public bool Authorized { get; init; }
	public string? Message { get; init; }
}
