/*
 * Dataless action for a failed link, whether from invalid input, a failed auth check or an error.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;

public record LinkVoyagerAccountRequestFailed;
