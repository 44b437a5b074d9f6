/*
 * First onboarding step: a heading block with partner-supplied welcome text and a large primary
 * button that dispatches the request to move to the next step. All visible text except the fixed
 * Account Setup label comes from the IPartnerProvider passed in by the onboarding page, and it is
 * read again on each render.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using OnboardingToNextStepAction = DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep.OnboardingToNextStepAction;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public class Welcome : ComponentBase
{
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;
    /// <summary>
    /// Set by the parent page. The text properties below call it on every render, so it has to be
    /// set before the first render.
    /// </summary>
    [Parameter] public IPartnerProvider PartnerProvider { get; set; } = null!;
    
    private string WelcomeText => PartnerProvider.WelcomeHeaderText();
    private string SubHeaderText => PartnerProvider.WelcomeSubHeaderText();
    private string NextButtonText => PartnerProvider.NextButtonText();
    
    private void ToNextStep()
    {
        Dispatcher.Dispatch(new OnboardingToNextStepAction.Request());
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mx-auto my-auto p-8");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "max-w-xl mb-8");
        builder.AddMarkupContent(4, "<h3 class=\"mb-4 text-base font-semibold text-primary-400\">Account Setup</h3>");

        builder.OpenElement(5, "h1");
        builder.AddAttribute(6, "class", "mb-3 text-3xl md:text-4xl font-bold");
        // Wrapped in MarkupString, so the partner strings go in as raw HTML rather than encoded
        // text and may contain tags.
        builder.AddContent(7, new MarkupString(WelcomeText));
        builder.CloseElement();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "mb-2.5 text-lg text-gray-800 font-normal");
        builder.AddContent(10, new MarkupString(SubHeaderText));
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenComponent<Button>(11);
        builder.AddComponentParameter(12, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(13, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(14, "SuffixIcon", (IconType?)IconType.ArrowRight);
        // Created with this component as receiver, so Welcome re-renders after the click handler
        // runs.
        builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToNextStep));
        // The button label also comes from the partner provider.
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(content => content.AddContent(17, NextButtonText)));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
