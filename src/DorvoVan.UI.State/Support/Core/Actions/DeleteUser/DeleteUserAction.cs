/*
 * An empty action dispatched after an account is closed, which makes its reducer clear the
 * selected user.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser
{
    public record DeleteUserAction
    {
    }
}
