/*
 * Carries one account's authentication flag, and an optional message, to GetAuthStatusReducer.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus;

public record GetAuthStatusAction
{
    public Guid AccountId { get; init; }

    public bool Authenticated { get; init; }

    public string? Message { get; init; }
}
