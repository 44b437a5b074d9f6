/*
 * Describes one onboarding step: its type, name, navigation display types and header and
 * illustration flags. Steps are ordered by their type.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Models;

using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;

public record Step : IStep
{
    public StepType Type { get; init; }
    public NavigationDisplayType? NextStepDisplayType { get; init; }
    public NavigationDisplayType? PreviousStepDisplayType { get; init; }
    public string? Name { get; init; }
    public bool ShowHeader { get; init; }
    public bool ShowIllustration { get; init; }

    public int CompareTo(IStep? other)
    {
        // A null other makes this step sort first. Otherwise the order follows the StepType
        // comparison, so two steps of the same type compare as 0.
        if (other == null)
            return -1;

        return Type.CompareTo(other.Type);
    }
}
