/*
 * Carries the id and email of the user to open for editing; both may be null.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.EnableUserEdit
{
    public record EnableUserEditActionRequest
    {
        public string? UserEmail { get; init; }

        public string? UserId { get; init; }
    }
}
