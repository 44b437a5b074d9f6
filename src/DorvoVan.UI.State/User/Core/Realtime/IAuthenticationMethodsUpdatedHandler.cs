/*
 * A handler tied to one authentication method update type that reacts to update events through a
 * Fluxor dispatcher.
 */
using DorvoVan.Messaging.UserAccountsManager;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Realtime;

public interface IAuthenticationMethodsUpdatedHandler
{
  AuthenticationMethodUpdateType ChangeType { get; }
  Task OnEventReceived(AuthenticationMethodsUpdated @event, IDispatcher dispatcher);
}
