/*
 * Draws the onboarding header: back and next navigation controls on either side of the current
 * step's name and a "Step n / total" counter, with a progress bar beneath. Every value is read
 * from the Fluxor onboarding state at render time through the computed properties, so the header
 * shows whichever step the store currently holds. The navigation controls only raise clicks; this
 * component turns them into dispatched actions and leaves the actual step change to the store.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Progress;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Layout;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToPreviousStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Components;

public class OnboardingHeader : StatefulComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; }

    [Inject]
    public IState<OnboardingState> OnboardingState { get; set; }

    /// <summary>
    /// Computed by the state's GetProgress and passed straight to the progress bar.
    /// </summary>
    private int Progress => OnboardingState.Value.GetProgress();
    
    private IStep CurrentStep => OnboardingState.Value.Current;
    
    private int TotalSteps => OnboardingState.Value.TotalSteps;

    /// <summary>
    /// Converts the zero-based list position to the one-based number shown to the user; e.g. the
    /// third step has index 2 and displays as "Step 3 / 5" when TotalSteps is 5. A step not found
    /// in Steps gives IndexOf -1 and would display as 0.
    /// </summary>
    private int CurrentStepIndex => 
        OnboardingState.Value.Steps.IndexOf(CurrentStep) + 1;

    private void ToNextStep()
    {
        // The header never moves the step itself; advancing is left to whatever handles this
        // request in the store.
        Dispatcher.Dispatch(new OnboardingToNextStepAction.Request());
    }

    private void ToPreviousStep()
    {
        // Going back dispatches a plain action rather than a Request type, unlike ToNextStep.
        Dispatcher.Dispatch(new OnboardingToPreviousStepAction());
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Header>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenElement(2, "div");
            header.AddAttribute(3, "class", "flex-grow grid grid-cols-4 h-max-content items-center");

            // Prev button
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "col-span-1 justify-self-start");
            // Both navigation controls receive the same CurrentStep plus a direction, and each
            // decides on its own whether to render anything, so one side can be empty while its
            // grid column still holds the layout.
            header.OpenComponent<OnboardingHeaderNavigation>(6);
            header.AddComponentParameter(7, "CurrentStep", CurrentStep);
            header.AddComponentParameter(8, "Direction", NavigationDirection.Previous);
            header.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToPreviousStep));
            header.CloseComponent();
            header.CloseElement();
            header.AddMarkupContent(10, "\n\n        \n        ");

            // Header text
            header.OpenElement(11, "div");
            header.AddAttribute(12, "class", "col-span-2 justify-self-center text-center");
            header.OpenElement(13, "h3");
            header.AddAttribute(14, "class", "text-md font-medium text-gray-950");
            header.AddContent(15, CurrentStep.Name);
            header.CloseElement();
            header.AddMarkupContent(16, "\n            ");
            header.OpenElement(17, "h6");
            header.AddAttribute(18, "class", "text-sm text-gray-800");
            header.AddContent(19, "Step ");
            // Shows the one-based position beside the state's TotalSteps.
            header.AddContent(20, CurrentStepIndex);
            header.AddContent(21, " / ");
            header.AddContent(22, TotalSteps);
            header.CloseElement();
            header.CloseElement();
            header.AddMarkupContent(23, "\n\n        \n        ");

            // Next button
            header.OpenElement(24, "div");
            header.AddAttribute(25, "class", "col-span-1 justify-self-end");
            header.OpenComponent<OnboardingHeaderNavigation>(26);
            header.AddComponentParameter(27, "CurrentStep", CurrentStep);
            header.AddComponentParameter(28, "Direction", NavigationDirection.Next);
            header.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToNextStep));
            header.CloseComponent();
            header.CloseElement();

            header.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\n\n");

        builder.OpenComponent<ProgressBar>(31);
        builder.AddComponentParameter(32, "Progress", Progress);
        builder.AddComponentParameter(33, "Size", Size.Long);
        builder.CloseComponent();
    }
}
