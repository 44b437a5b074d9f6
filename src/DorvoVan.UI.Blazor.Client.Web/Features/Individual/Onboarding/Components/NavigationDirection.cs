/*
 * Two-valued enum for moving to the next or previous onboarding step.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Components;

public enum NavigationDirection
{
    Next,
    Previous
}
