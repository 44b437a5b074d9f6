/*
 * Dataless action that the consent effect's OnError dispatches after any handled failure.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;

public record GetVoyagerConsentStatusRequestFailed;
