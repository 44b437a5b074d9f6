/*
 * Wraps onboarding page content in a full-viewport flex row and adds a hidden completion image
 * after it. The page supplies its columns as Body, so they sit side by side inside this row.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Layouts;

public class OnboardingLayout : StatefulLayout
{
    [Inject] public IStateLoader<IndividualState> IndividualState { get; set; } = null!;
    
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex w-screen min-h-screen");
        builder.AddContent(2, Body);
        builder.CloseElement();

        // The image carries only the Tailwind hidden class, so the browser still fetches
        // complete.svg while nothing is shown.
        builder.OpenElement(3, "img");
        builder.AddAttribute(4, "class", "hidden");
        builder.AddAttribute(5, "src", "/assets/individual/onboarding/complete.svg");
        builder.AddAttribute(6, "alt", "Onboarding Complete");
        builder.CloseElement();
    }
}
