/*
 * Empty marker action that the effect's OnError dispatches after a failed email-change request.
 */
namespace DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;

public record UpdateUserEmailRequestFailed
{
}
