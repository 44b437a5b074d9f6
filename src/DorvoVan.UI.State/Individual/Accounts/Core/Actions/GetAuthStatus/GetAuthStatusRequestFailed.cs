/*
 * Empty action dispatched after an auth status lookup fails; it carries no error details.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus;

public record GetAuthStatusRequestFailed
{
}
