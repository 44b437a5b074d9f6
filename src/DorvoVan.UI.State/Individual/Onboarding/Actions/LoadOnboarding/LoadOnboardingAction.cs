/*
 * Carries the already filtered onboarding steps and the step to open first; Steps defaults to an
 * empty list.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.LoadOnboarding;

using Onboarding.Abstractions;
using Onboarding.Enums;

public record LoadOnboardingAction
{
    public IImmutableList<IStep> Steps { get; init; } = ImmutableList<IStep>.Empty;
    public StepType InitialStep { get; init; }
}
