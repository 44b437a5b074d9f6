/*
 * Marker action dispatched when recording Voyager terms consent fails.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;

public record AcceptVoyagerTermsRequestFailed;
