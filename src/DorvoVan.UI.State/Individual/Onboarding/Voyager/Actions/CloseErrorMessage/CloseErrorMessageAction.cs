/*
 * Dataless action that CloseErrorMessageReducer handles to hide the error.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.CloseErrorMessage;

public record CloseErrorMessageAction;
