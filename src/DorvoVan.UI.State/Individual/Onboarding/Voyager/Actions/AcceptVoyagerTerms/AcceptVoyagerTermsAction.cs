/*
 * Empty record used as a dataless action, carrying no values of its own.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;

public record AcceptVoyagerTermsAction;
