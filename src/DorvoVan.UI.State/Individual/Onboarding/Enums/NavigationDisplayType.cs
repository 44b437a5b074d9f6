/*
 * How a step's navigation control is shown: as an icon or as a button.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Enums;

public enum NavigationDisplayType
{
    Icon,
    Button
}
