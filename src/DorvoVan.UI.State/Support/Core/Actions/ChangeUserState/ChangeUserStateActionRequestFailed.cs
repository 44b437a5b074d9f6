/*
 * Dataless marker dispatched when a lock or unlock request fails.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.ChangeUserState;

public record ChangeUserStateActionRequestFailed()
{
    
}
