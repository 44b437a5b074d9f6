/*
 * Dataless marker whose reducer sets the support loading state to Loaded.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.CreateUser;

public record CreateUserActionRequestFailed()
{
    
}
