/*
 * Carries no data; it only asks the onboarding store to move back one step.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToPreviousStep;

public record OnboardingToPreviousStepAction;
