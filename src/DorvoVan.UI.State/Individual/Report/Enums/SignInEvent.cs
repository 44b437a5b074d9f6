namespace DorvoVan.UI.State.Features.Individual.Report.Enums;

/// <summary>
/// A sign-in event that an <c>ISignInEventHandler</c> can be registered for. No event is defined yet.
/// </summary>
public enum SignInEvent
{
}
