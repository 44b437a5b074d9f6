/*
 * Onboarding step that shows the Voyager consent form and, once it has first rendered, asks the
 * store for the current consent status. When the form reports that the terms were accepted, the
 * step dispatches the action that advances onboarding.
 */
using System;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.Voyager;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public class VoyagerTermsAndConditions : ComponentBase
{
    [Inject] public required IDispatcher Dispatcher { get; set; }

    #region Lifecycle

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
        
        // Runs once per component instance. Leaving this step and coming back creates a new
        // instance, which requests the status again.
        if (firstRender)
        {
            Dispatcher.Dispatch(new GetVoyagerConsentStatusRequest());
        }
    }
    
    #endregion
    
    #region Event Handlers

    private void GoToNextStep()
    {
        Dispatcher.Dispatch(new OnboardingToNextStepAction());
    }
    
    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col mx-auto mt-20");
        builder.OpenComponent<VoyagerConsentForm>(2);
        builder.AddComponentParameter(3, "Class", "max-w-2xl pb-8");
        // Passed as a plain Action that the form calls on acceptance; this component keeps no
        // consent state of its own.
        builder.AddComponentParameter(4, "OnTermsAccepted", (Action)GoToNextStep);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
