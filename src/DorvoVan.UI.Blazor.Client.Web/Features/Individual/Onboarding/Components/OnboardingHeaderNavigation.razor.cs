/*
 * Renders one side of the onboarding header's navigation, a Next or a Back control, drawn either
 * as an icon or as a secondary button according to the current step's display setting for that
 * direction. Next is suppressed on the final step and Back on the welcome step, and a display type
 * that is neither Icon nor Button falls through the switch; in those cases the component renders
 * nothing. Clicks are forwarded to the OnClick callback supplied by the parent.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Components;

public class OnboardingHeaderNavigation : ComponentBase
{
    /// <summary>
    /// Shared by the Next and Previous icons so both look the same.
    /// </summary>
    private const string IconClass = "w-6 h-6 text-gray-500 hover:text-gray-800 cursor-pointer";

    [Parameter]
    public IStep CurrentStep { get; set; } = new Step();

    [Parameter]
    public NavigationDirection Direction { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Direction is tested together with the step type; e.g. Direction Next on a Final step
        // fails this test and also fails the Previous test below, leaving the output empty.
        if (Direction == NavigationDirection.Next && CurrentStep.Type != StepType.Final)
        {
            // Each branch uses its own sequence numbers, so when the display type changes the
            // renderer sees different elements instead of diffing an icon div against a button.
            switch (CurrentStep.NextStepDisplayType)
            {
                case NavigationDisplayType.Icon:
                    builder.OpenElement(0, "div");
                    // The click is bound on the wrapping div, so a click anywhere over the icon
                    // triggers OnClick.
                    builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
                    builder.OpenComponent<Icon>(2);
                    builder.AddComponentParameter(3, "Type", IconType.Next);
                    builder.AddComponentParameter(4, "Class", IconClass);
                    builder.CloseComponent();
                    builder.CloseElement();
                    break;

                case NavigationDisplayType.Button:
                    builder.OpenComponent<Button>(5);
                    builder.AddComponentParameter(6, "DisplayType", DisplayType.Secondary);
                    builder.AddComponentParameter(7, "Size", Size.Large);
                    // Next places the icon after its label through SuffixIcon; the Back button
                    // below uses PrefixIcon to place it before.
                    builder.AddComponentParameter(8, "SuffixIcon", IconType.Next);
                    builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
                    builder.AddAttribute(10, "ChildContent", (RenderFragment)(content => content.AddContent(11, "Next")));
                    builder.CloseComponent();
                    break;
            }
        }
        else if (Direction == NavigationDirection.Previous && CurrentStep.Type != StepType.Welcome)
        {
            switch (CurrentStep.PreviousStepDisplayType)
            {
                case NavigationDisplayType.Icon:
                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
                    builder.OpenComponent<Icon>(14);
                    builder.AddComponentParameter(15, "Type", IconType.Previous);
                    builder.AddComponentParameter(16, "Class", IconClass);
                    builder.CloseComponent();
                    builder.CloseElement();
                    break;

                case NavigationDisplayType.Button:
                    builder.OpenComponent<Button>(17);
                    builder.AddComponentParameter(18, "DisplayType", DisplayType.Secondary);
                    builder.AddComponentParameter(19, "Size", Size.Large);
                    builder.AddComponentParameter(20, "PrefixIcon", IconType.Previous);
                    builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
                    builder.AddAttribute(22, "ChildContent", (RenderFragment)(content => content.AddContent(23, "Back")));
                    builder.CloseComponent();
                    break;
            }
        }
    }
}
