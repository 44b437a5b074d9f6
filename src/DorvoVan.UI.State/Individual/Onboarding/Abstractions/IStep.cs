/*
 * Describes an onboarding step: its type, name, and header and illustration flags, plus optional
 * next and previous navigation styles. Steps compare with each other for ordering.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;

public interface IStep: IComparable<IStep>
{
    StepType Type { get; }
    NavigationDisplayType? NextStepDisplayType { get; }
    NavigationDisplayType? PreviousStepDisplayType { get; }
    string Name { get; }
    bool ShowHeader { get; }
    bool ShowIllustration { get; }
}
