/*
 * Renders one secondary-style toggle button labelled Inflows. The button is lit only when Inflows
 * is true. A click sends the current Inflows value through the OnToggled callback. Unlike most
 * sibling filters, this component derives from ComponentBase and declares that callback itself.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class InflowsFilter : ComponentBase
{
    [Parameter]
    public EventCallback<bool?> OnToggled { get; set; }

    [Parameter]
    public bool? Inflows { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(Inflows.HasValue && Inflows.GetValueOrDefault()));
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(Inflows)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(5, "Inflows");
        }));
        __builder.SetKey((object)"Inflows");
        __builder.CloseComponent();
    }
}
