/*
 * Empty marker action that the email-change effect dispatches after the service call succeeds.
 */
namespace DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;

public record UpdateUserEmailAction
{
}
