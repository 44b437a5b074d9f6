/*
 * An empty action dispatched when deletion fails, so that loading can be reset.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser;

public record DeleteUserActionRequestFailed
{
}
