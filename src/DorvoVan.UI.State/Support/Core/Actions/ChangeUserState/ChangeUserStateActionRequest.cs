/*
 * Support action that asks for a user to be locked or unlocked.
 */
using DorvoVan.UI.State.Features.Support.Core.Enums;
using DorvoVan.UI.State.Features.Support.Core.Models;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.ChangeUserState;

public record ChangeUserStateActionRequest()
: SupportAction
{
    /// <summary>
    /// Required, so every request must state which change it wants.
    /// </summary>
    public required UserStateAction Action { get; init; }
}
