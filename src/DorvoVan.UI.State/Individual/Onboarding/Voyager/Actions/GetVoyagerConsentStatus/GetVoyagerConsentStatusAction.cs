/*
 * Carries the fetched consent result, Approved, into GetVoyagerConsentStatusReducer.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;

public record GetVoyagerConsentStatusAction(bool Approved);
