/*
 * Dataless action that the link effect dispatches after the import starts.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;

public record LinkVoyagerAccountAction;
