/*
 * Carries the on/off flag that the select-all reducer copies into ClassifyState.
 */
namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SetGlobalSelection;

public record SetGlobalSelectionAction
{
    public bool GloballySelected { get; init; }
}
