/*
 * Action record carrying one sign-in event value that handlers are matched against.
 */
using DorvoVan.UI.State.Features.Individual.Report.Enums;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.HandleSignInEvent;

public record HandleSignInEventAction
{
    public SignInEvent Event { get; init; }
}
