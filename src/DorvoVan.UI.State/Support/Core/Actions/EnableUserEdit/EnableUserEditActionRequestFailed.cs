/*
 * An empty action dispatched when opening a user for editing fails.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.EnableUserEdit
{
    public record EnableUserEditActionRequestFailed
    {
    }
}
