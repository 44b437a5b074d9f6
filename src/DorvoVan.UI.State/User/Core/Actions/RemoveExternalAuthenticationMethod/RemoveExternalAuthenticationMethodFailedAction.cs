/*
 * Action signalling that unlinking an external authentication method failed.
 */
namespace DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;

public record RemoveExternalAuthenticationMethodFailedAction();
