/*
 * Requests a new account. Each instance gets a fresh client-side GUID as its Id.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateAccount;

public record CreateAccountActionRequest
{
    public Guid Id { get; } = Guid.NewGuid();

    public required int PlatformId { get; init; }
}
