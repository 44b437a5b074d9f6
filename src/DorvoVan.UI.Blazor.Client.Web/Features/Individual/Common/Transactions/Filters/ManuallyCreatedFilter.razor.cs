/*
 * Renders one secondary-style toggle button labelled Manual. The button is lit only when
 * ManuallyCreated is true. A click forwards the current value through the inherited OnToggled
 * callback, so the displayed state changes only when the parent supplies a new parameter.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class ManuallyCreatedFilter : TypeFilterBase<bool?>
{
    [Parameter]
    public bool? ManuallyCreated { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(ManuallyCreated.HasValue && ManuallyCreated.GetValueOrDefault()));
        // The ToggleEvent argument from the button is discarded; only ManuallyCreated as it stands
        // at click time is passed on, and it may be null.
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(ManuallyCreated)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(5, "\n    Manual\n");
        }));
        __builder.SetKey((object)"ManuallyCreated");
        __builder.CloseComponent();
    }
}
