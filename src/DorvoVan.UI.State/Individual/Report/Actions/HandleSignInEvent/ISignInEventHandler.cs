/*
 * A handler bound to one SignInEvent value, run asynchronously through Invoke.
 */
using DorvoVan.UI.State.Features.Individual.Report.Enums;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.HandleSignInEvent;

public interface ISignInEventHandler
{
    SignInEvent Event { get; }
    Task Invoke();
}
