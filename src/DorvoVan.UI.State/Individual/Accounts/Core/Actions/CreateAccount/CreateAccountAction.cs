/*
 * Carries a server-confirmed new account to the reducers. ClientId names the placeholder entry
 * that this account replaces in state.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateAccount;

public record CreateAccountAction
{
    public required Guid Id { get; init; }
    public required Guid ClientId { get; init; }
    public required int PlatformId { get; init; }
    public required string Name { get; init; }
    public required DateTimeOffset Created { get; init; }
}
